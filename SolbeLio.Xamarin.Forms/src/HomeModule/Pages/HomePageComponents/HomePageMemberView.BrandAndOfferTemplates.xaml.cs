/*
 * Builds two code-defined item templates for the member home view: brand items become SmallCard
 * views showing the brand image and color, and offers become OfferTile views showing title,
 * description and image. The factory runs once per realized item, so each item gets its own fresh
 * view whose bindings resolve against that item.
 */
using SolbeLio.CoreModule.Components.Orders;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.HomeModule.DesignModels;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Localization;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Cards;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Offers;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Orders;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using ZXing.Mobile;
using ZXing.QrCode.Internal;

namespace SolbeLio.Xamarin.Forms.HomeModule.Pages.HomePageComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePageMemberView : ContentView
    {
        private static DataTemplate CreateVirtualBrandTemplate()
        {
            return new DataTemplate(() =>
            {
                var card = new SmallCard();
                card.SetBinding(SmallCard.TitleImageProperty, "MainImage");
                card.SetBinding(SmallCard.ColorProperty, "BrandColor");
                // The tap command lives on the nearest ancestor whose binding context is a
                // HomeViewModel. Without this relative source, the binding would look for the
                // command on the brand item itself.
                card.SetBinding(SmallCard.CommandProperty, new Binding(
                    "VirtualBrandTappedCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
                // "." hands the whole bound brand item to the command.
                card.SetBinding(SmallCard.CommandParameterProperty, ".");
                return card;
            });
        }

        private static DataTemplate CreateOfferTemplate()
        {
            return new DataTemplate(() =>
            {
                var tile = new OfferTile();
                tile.SetBinding(OfferTile.TitleProperty, "Title");
                // Uniform 5-unit gap on every side between neighbouring tiles.
                tile.Margin = new Thickness(5d);
                tile.SetBinding(OfferTile.DescriptionProperty, "Description");
                // Nested path: reads Url from the item's ListImage.
                tile.SetBinding(OfferTile.ImageProperty, "ListImage.Url");
                return tile;
            });
        }
    }
}
