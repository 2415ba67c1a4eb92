/*
 * Builds a template that shows a payment-failed tile only while the nearest HomeViewModel
 * ancestor's placed order has a Failed transaction status.
 */
using CommunityToolkit.Maui.Converters;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Components.Dashboard;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageGuestView : ContentView
{
    private static DataTemplate CreateOrderPaymentFailedTemplate()
    {
        return new DataTemplate(() =>
        {
            var container = new ContentView();
            container.SetValue(BindingContextProperty, null);
            // The relative source bypasses the container's own null context, and IsEqualConverter
            // yields true only when the status equals the Failed parameter.
            container.SetBinding(IsVisibleProperty, new Binding(
                "CurrentlyPlacedOrder.TransactionStatus",
                converter: new IsEqualConverter(),
                converterParameter: TransactionStatus.Failed,
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel)))
            {
                // Used when the path can't resolve, for example when there is no placed order, so
                // the tile stays hidden.
                FallbackValue = "false"
            });

            var tile = new OrderPaymentFailedTile();
            // The tile binds to the whole HomeViewModel, not just the order.
            tile.SetBinding(BindingContextProperty, new Binding(
                ".",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));

            container.Content = tile;
            return container;
        });
    }
}
