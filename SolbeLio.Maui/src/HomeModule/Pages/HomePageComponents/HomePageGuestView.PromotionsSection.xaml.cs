/*
 * Builds, in code, the data template for the guest home page's promotions section. The template
 * creates a SectionContainer with resource-text title and button, and gives it the nearest
 * ancestor HomeViewModel as binding context. Its component is a stack of promotion tiles bound to
 * Promotions. A wrapping ContentView decides whether the section is visible.
 */
using Microsoft.Maui.Controls;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.HomeModule.Components.Dashboard;
using SolbeLio.Maui.HomeModule.Components.Promotion;
using SolbeLio.Maui.HomeModule.Converters;
using SolbeLio.Maui.HomeModule.Selectors;
using SolbeLio.OrderingModule.Models;
using static SolbeLio.CoreModule.Resources.TextResources;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents
{
	public partial class HomePageGuestView : ContentView
	{
		private DataTemplate CreateHomePageSectionDataTemplate()
		{
			var homePageSectionTemplate = new DataTemplate(() =>
			{
				var sectionContainer = new SectionContainer();
				sectionContainer.SetValue(SectionContainer.TitleProperty, HomePageWhatsNewContainerTitleText);
				// Path "." binds the whole ancestor view model, so the later path-only bindings
				// for GuestSectionsOrderSetting, MorePromotionsCommand and Promotions resolve
				// against HomeViewModel rather than the template's item context.
				sectionContainer.SetBinding(BindingContextProperty, new Binding
				{
					Source = new RelativeBindingSource(
						RelativeBindingSourceMode.FindAncestorBindingContext,
						typeof(HomeViewModel)),
					Path = "."
				});

				sectionContainer.SetValue(SectionContainer.ButtonTextProperty, HomePageWhatsNewContainerButtonText);
				// The divider is hidden when the news section is the last entry in
				// GuestSectionsOrderSetting; the converter gets Promotions to compare against.
				sectionContainer.SetBinding(SectionContainer.ShowDividerProperty, new Binding
				{
					Path = nameof(HomeViewModel.GuestSectionsOrderSetting),
					Converter = new GuestViewLastSectionToHideDividerConverter(),
					ConverterParameter = HomePageGuestSection.Promotions
				});
				// The header button runs the view model's MorePromotionsCommand.
				sectionContainer.SetBinding(SectionContainer.ButtonCommandProperty, new Binding
				{
					Path = nameof(HomeViewModel.MorePromotionsCommand)
				});

				// This is a plain VerticalStackLayout driven by BindableLayout, so one tile is
				// created for each item in Promotions, with no virtualization.
				var promotionsCollectionView = new VerticalStackLayout
				{
					Spacing = 10,
					Margin = new Thickness(20, 0),
				};

				promotionsCollectionView.SetBinding(BindableLayout.ItemsSourceProperty, new Binding
				{
					Path = nameof(HomeViewModel.Promotions),
				});

				// Each promotion gets a PromotionTile whose context is the promotion item from
				// Promotions.
				var promotionTemplate = CreatePromotionTemplate();

				promotionsCollectionView.SetValue(BindableLayout.ItemTemplateProperty, promotionTemplate);
				sectionContainer.SetValue(SectionContainer.ComponentProperty, promotionsCollectionView);

				var contentView = new ContentView
				{
					Content = sectionContainer
				};

				// The wrapper's own context is null, so its IsVisible binding depends only on the
				// explicit ancestor source.
				contentView.SetValue(BindingContextProperty, null);
				contentView.SetBinding(IsVisibleProperty, new Binding
				{
					Source = new RelativeBindingSource(
						RelativeBindingSourceMode.FindAncestorBindingContext,
						typeof(HomeViewModel)),
					Path = nameof(HomeViewModel.Promotions),
					Converter = new TaskIsListNotNullOrEmptyConverter(),
				});

				return contentView;
			});

			// Each time the template is used, the factory runs again, building a new view tree and
			// new converter instances.
			return homePageSectionTemplate;
		}
	}
}
