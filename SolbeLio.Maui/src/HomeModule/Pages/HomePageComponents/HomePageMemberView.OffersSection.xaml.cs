/*
 * Builds the home page's offers section in code: a titled section container holding a horizontal
 * scroll of offer tiles. The container takes its data from the nearest ancestor HomeViewModel, and
 * the outer view copies the container's visibility. Each item in the view model's Offers becomes a
 * tile from OfferItemTemplate, bound to that offer's fields.
 */
#pragma warning disable

using CommunityToolkit.Maui.Converters;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.CoreModule.Components.Offers;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.HomeModule.Converters;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents
{
	public partial class HomePageMemberView
	{
		private sealed partial class OffersSectionTemplate
		{
			internal object LoadDataTemplate()
			{
				var offersLayout = new HorizontalStackLayout();
				var scrollView = new ScrollView();
				var offersContainer = new SectionContainer();
				var view = new ContentView();

				var nameScope = new NameScope();
				// Registers the container under "OffersContainer" in a scope owned by the outer
				// view, so lookups by that name from the view resolve to it.
				NameScope.SetNameScope(view, nameScope);
				((INameScope)nameScope).RegisterName("OffersContainer", offersContainer);
				if (offersContainer.StyleId == null)
				{
					offersContainer.StyleId = "OffersContainer";
				}

				view.BindingContext = null;
				// The binding names offersContainer as its source, so the view follows the
				// container's visibility whatever its own context is.
				view.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: offersContainer));

				offersContainer.SetValue(SectionContainer.TitleProperty, TextResources.HomePageOffersContainerTitleText);
				// The container's context comes from the nearest ancestor whose BindingContext is
				// a HomeViewModel; the later paths and the scroll content inherit it.
				offersContainer.SetBinding(
					BindableObject.BindingContextProperty,
					new Binding(".", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
				// Empty Offers gives IsEmpty true, inverted to false, hiding the container and,
				// through the earlier binding, the whole view.
				offersContainer.SetBinding(
					VisualElement.IsVisibleProperty,
					new Binding("Offers.IsEmpty", converter: new InvertedBoolConverter()));
				// The converter gets the order setting plus the Offers section as its parameter to
				// decide ShowDivider.
				offersContainer.SetBinding(
					SectionContainer.ShowDividerProperty,
					new Binding(
						"MemberSectionsOrderSetting",
						converter: new MemberViewLastSectionToHideDividerConverter(),
						converterParameter: HomePageMemberSection.Offers));

				scrollView.Orientation = ScrollOrientation.Horizontal;

				offersLayout.Spacing = 12;
				offersLayout.Margin = new Thickness(15, 0, 15, 0);
				offersLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Offers"));
				// The factory runs per item, giving each offer its own tile.
				BindableLayout.SetItemTemplate(offersLayout, new DataTemplate(new OfferItemTemplate().LoadDataTemplate));

				scrollView.Content = offersLayout;
				offersContainer.SetValue(SectionContainer.ComponentProperty, scrollView);
				view.Content = offersContainer;
				return view;
			}
		}

		private sealed class OfferItemTemplate
		{
			internal object LoadDataTemplate()
			{
				OfferTile offerTile = new();
				// Typed bindings whose context is the OfferModel item; the image uses the nested
				// ListImage.Url path.
				offerTile.SetBinding(OfferTile.TitleProperty, static (OfferModel s) => s.Title);
				offerTile.SetValue(OfferTile.MarginProperty, new Thickness(5));
				offerTile.SetBinding(OfferTile.DescriptionProperty, static (OfferModel s) => s.Description);
				offerTile.SetBinding(OfferTile.ImageProperty, static (OfferModel s) => s.ListImage.Url);
				return offerTile;
			}
		}
	}
}
