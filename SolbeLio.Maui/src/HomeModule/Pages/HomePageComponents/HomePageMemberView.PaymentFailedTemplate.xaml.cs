/*
 * Builds a data template whose tile is shown only when the home view model's currently placed
 * order has a failed transaction status. Both bindings look up the nearest ancestor whose binding
 * context is a HomeViewModel, so the template depends on that view model sitting above it, not on
 * the item it is applied to.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Devices;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.HomeModule.Components.Dashboard;
using MITAREL.PersistentStorage;
using MITAREL.PersistentStorage.Abstractions;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageMemberView : ContentView
{
    private static DataTemplate CreateOrderPaymentFailedTemplate()
    {
        return new DataTemplate(() =>
        {
            var tile = new OrderPaymentFailedTile();
            var container = new ContentView
            {
                BindingContext = null
            };

            // IsEqualConverter compares the status with TransactionStatus.Failed, so the container
            // is visible only for that one status.
            container.SetBinding(
                IsVisibleProperty,
                new Binding(
                    "CurrentlyPlacedOrder.TransactionStatus",
                    converter: new IsEqualConverter(),
                    converterParameter: TransactionStatus.Failed,
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel)))
                {
                    // Supplies "false" when the binding cannot resolve, such as when no
                    // HomeViewModel ancestor is found.
                    FallbackValue = "false"
                });

            // The "." path gives the tile the HomeViewModel itself as its binding context, in
            // place of the template's item.
            tile.SetBinding(
                BindingContextProperty,
                new Binding(
                    ".",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));

            container.Content = tile;
            return container;
        });
    }
}
