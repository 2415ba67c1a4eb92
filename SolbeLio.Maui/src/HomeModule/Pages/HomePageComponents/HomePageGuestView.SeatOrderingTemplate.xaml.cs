/*
 * Builds a data template that shows a SeatOrderingTile inside a ContentView wrapper, wired to the
 * nearest ancestor HomeViewModel instead of to the templated item. The wrapper's visibility
 * follows IsToSeatDeliveryEnabled, so the tile is hidden while that flag is false.
 */
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Components.Dashboard;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageGuestView : ContentView
{
    private static DataTemplate CreateSeatOrderingTileTemplate()
    {
        return new DataTemplate(() =>
        {
            var container = new ContentView();
            container.BindingContext = null;

            container.SetBinding(IsVisibleProperty,
                new Binding(nameof(HomeViewModel.IsToSeatDeliveryEnabled),
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));

            var seatOrderingTile = new SeatOrderingTile();

            // The "." path binds the tile's context to the found HomeViewModel itself, so the
            // source-less bindings below resolve against that view model rather than the list
            // item.
            seatOrderingTile.SetBinding(BindingContextProperty,
                new Binding(".",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
            seatOrderingTile.Margin = new Thickness(20, 0);

            seatOrderingTile.SetBinding(SeatOrderingTile.TableOrderingTypeProperty,
                new Binding(nameof(HomeViewModel.TableOrderingType)));

            seatOrderingTile.SetBinding(SeatOrderingTile.CommandProperty,
                new Binding(nameof(HomeViewModel.ScanSeatQrCodeCommand)));

            container.Content = seatOrderingTile;
            return container;
        });
    }
}
