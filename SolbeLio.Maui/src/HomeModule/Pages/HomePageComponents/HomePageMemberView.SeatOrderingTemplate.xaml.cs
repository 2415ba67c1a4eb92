/*
 * Builds the data template for the seat-ordering tile in the member home view. Both the tile and
 * its wrapper find the nearest ancestor HomeViewModel, so the tile takes its ordering type and
 * QR-scan command from it, and the wrapper shows only while to-seat delivery is enabled.
 */
using CommunityToolkit.Maui.Markup;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.CoreModule.Extensions;
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.CoreModule.Enums;
using SolbeLio.HomeModule.Models;
using SolbeLio.HomeModule.Enums;
using SolbeLio.Maui.HomeModule.Components.Dashboard;
using SolbeLio.Maui.HomeModule.Converters;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HomePageMemberView : ContentView
{
    /// <summary>
    /// The tile rebinds its own BindingContext to the ancestor HomeViewModel, so the following
    /// path-only bindings resolve against that view model rather than whatever context the template
    /// receives.
    /// </summary>
    static DataTemplate CreateSeatOrderingTileTemplate() => new(() => new ContentView
    {
        BindingContext = null,
        Content = new SeatOrderingTile
        {
            Margin = new Thickness(20, 0)
        }
        .Bind(BindingContextProperty, ".",
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel)))
        .Bind(SeatOrderingTile.TableOrderingTypeProperty, nameof(HomeViewModel.TableOrderingType))
        .Bind(SeatOrderingTile.CommandProperty, nameof(HomeViewModel.ScanSeatQrCodeCommand))
    }
    .Bind(IsVisibleProperty, nameof(HomeViewModel.IsToSeatDeliveryEnabled),
        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
}
