/*
 * Builds the item template for order details, producing one tile per order item with its points
 * shown only while the component's IsPastOrder is false.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.CoreModule.Components
{
    public partial class OrderDetailsComponent : ContentView
    {
        private DataTemplate CreateOrderItemTemplate()
        {
            return new DataTemplate(() =>
            {
                OrderDetailsItemTile orderDetailsItemTile = new OrderDetailsItemTile();
                // The "." path passes the whole item, not one of its properties.
                orderDetailsItemTile.SetBinding(OrderDetailsItemTile.OrderItemProperty, new Binding("."));
                // Setting source to this reads IsPastOrder from the component instead of the item,
                // so true hides points.
                orderDetailsItemTile.SetBinding(
                    OrderDetailsItemTile.ShowPointsProperty,
                    new Binding(nameof(IsPastOrder), converter: new InvertedBoolConverter(), source: this));
                return orderDetailsItemTile;
            });
        }
    }
}
