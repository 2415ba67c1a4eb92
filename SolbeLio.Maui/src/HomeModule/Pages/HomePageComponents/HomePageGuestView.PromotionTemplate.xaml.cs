/*
 * Builds in code the binding and item template that show the home view model's promotions as
 * tiles, each bound to its item and wired to a shared tap command.
 */
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Components.Promotion;
namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageGuestView : ContentView
{
    private static BindingBase CreatePromotionsBinding() =>
        new Binding(nameof(HomeViewModel.Promotions));

    /// <summary>
    /// The factory runs for each realized item, so every promotion gets its own tile whose bindings
    /// resolve against that item.
    /// </summary>
    private static DataTemplate CreatePromotionTemplate() =>
        new DataTemplate(() =>
        {
            var tile = new PromotionTile();

            tile.SetBinding(PromotionTile.TitleProperty, new Binding("Title"));
            tile.SetBinding(PromotionTile.DescriptionProperty, new Binding("Description"));
            tile.SetBinding(PromotionTile.ImageProperty, new Binding("ListImage.Url"));
            // The command lives on the page's HomeViewModel rather than the item, so the binding
            // climbs to the nearest ancestor with that binding context.
            tile.SetBinding(
                PromotionTile.CommandProperty,
                new Binding(
                    nameof(HomeViewModel.PromotionTappedCommand),
                    source: new RelativeBindingSource(
                        RelativeBindingSourceMode.FindAncestorBindingContext,
                        typeof(HomeViewModel))));
            // "." passes the whole promotion item to the command.
            tile.SetBinding(PromotionTile.CommandParameterProperty, new Binding("."));

            return tile;
        });
}
