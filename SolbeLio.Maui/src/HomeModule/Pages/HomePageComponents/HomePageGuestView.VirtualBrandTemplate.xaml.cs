/*
 * Builds a DataTemplate that shows each virtual brand item as a SmallCard, with the card's image
 * and color bound to that item.
 */
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Models;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components.Cards;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents {
  public partial class HomePageGuestView {
    static DataTemplate CreateVirtualBrandTemplate ()
    {
      return new DataTemplate (() => {
        var card = new SmallCard ();
        card.SetBinding (SmallCard.TitleImageProperty, new Binding (nameof (SolbeLioVirtualBrand.MainImage)));
        card.SetBinding (SmallCard.ColorProperty, new Binding (nameof (SolbeLioVirtualBrand.BrandColor)));
        // The card's binding context is the brand item, so the tap command is found on the nearest
        // ancestor whose binding context is a HomeViewModel.
        card.SetBinding (SmallCard.CommandProperty, new Binding (
          nameof (HomeViewModel.VirtualBrandTappedCommand),
          source: new RelativeBindingSource (RelativeBindingSourceMode.FindAncestorBindingContext, typeof (HomeViewModel))));
        // The "." path passes the bound item itself as the command parameter.
        card.SetBinding (SmallCard.CommandParameterProperty, new Binding ("."));
        return card;
      });
    }
  }
}
