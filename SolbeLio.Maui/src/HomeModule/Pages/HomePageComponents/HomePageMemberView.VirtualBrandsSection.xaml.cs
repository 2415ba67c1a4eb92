/*
 * Builds the home page's brands section in code. The section is a titled section container holding
 * a horizontally scrolling row of brand items, wrapped in a content view that is returned to the
 * caller. The container takes the nearest ancestor HomeViewModel as its binding context and
 * derives its visibility and divider from that view model. The wrapper mirrors the container's
 * visibility, and each item is drawn with the template from CreateVirtualBrandTemplate.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.HomeModule.Converters;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

	[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("HomeModule\\Pages\\HomePageComponents\\HomePageMemberView.xaml")]
	public partial class HomePageMemberView : global::Microsoft.Maui.Controls.ContentView
	{
		private object LoadVirtualBrandsSectionTemplate()
		{
			var virtualBrandsContainer = new SectionContainer();
			var brandsCollectionView = new ScrollView();
			var brandsLayout = new HorizontalStackLayout();
			var sectionView = new ContentView();

			virtualBrandsContainer.StyleId = "VirtualBrandsContainer";

			// The wrapper's only binding names the container as an explicit source, so it does not
			// need a binding context of its own.
			sectionView.BindingContext = null;
			// When the container is hidden, the wrapper hides too.
			sectionView.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: virtualBrandsContainer));

			virtualBrandsContainer.SetValue(SectionContainer.TitleProperty, TextResources.HomePageBrandsContainerTitleText);
			virtualBrandsContainer.SetBinding(BindableObject.BindingContextProperty, new Binding(".", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
			virtualBrandsContainer.SetValue(SectionContainer.DescriptionProperty, TextResources.HomePageBrandsContainerDescriptionText);
			// The converter compares the section order setting with Brands and hides the
			// divider when this section comes last.
			virtualBrandsContainer.SetBinding(SectionContainer.ShowDividerProperty, new Binding(
				"MemberSectionsOrderSetting",
				converter: new MemberViewLastSectionToHideDividerConverter(),
				converterParameter: HomePageMemberSection.Brands));

			// With condition All, the section shows only when every input is true. For example,
			// HideVirtualBrands false inverts to true, and a non-empty VirtualBrands converts to
			// true, so the section is visible. If either input is false, the section is hidden.
			var visibilityBinding = new MultiBinding
			{
				Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
				Bindings =
				{
					new Binding(
						"HideVirtualBrands",
						converter: new InvertedBoolConverter(),
						source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))),
					new Binding(
						"VirtualBrands",
						converter: new TaskIsListNotNullOrEmptyConverter(),
						source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel)))
				}
			};
			virtualBrandsContainer.SetBinding(VisualElement.IsVisibleProperty, visibilityBinding);

			brandsCollectionView.Orientation = ScrollOrientation.Horizontal;
			brandsLayout.Spacing = 10.0;
			brandsLayout.Padding = new Thickness(20.0, 6.0, 20.0, 0.0);
			// The path is resolved against whatever binding context the layout ends up with.
			brandsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("VirtualBrands"));
			BindableLayout.SetItemTemplate(brandsLayout, CreateVirtualBrandTemplate());

			brandsCollectionView.Content = brandsLayout;
			// The scroll view is handed to the container as its content component instead of being
			// added as a child.
			virtualBrandsContainer.SetValue(SectionContainer.ComponentProperty, brandsCollectionView);
			sectionView.Content = virtualBrandsContainer;
			return sectionView;
		}
	}
