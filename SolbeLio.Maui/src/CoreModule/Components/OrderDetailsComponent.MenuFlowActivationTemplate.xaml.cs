/*
 * Builds the data template that renders each menu flow activation item as a tile in the order
 * details view. Each tile binds to its item, shows points only when the order is not past, and
 * gets its menu flow from a converter that combines the item with the component's cart items.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using SolbeLio.Maui.CoreModule.Converters;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class OrderDetailsComponent : ContentView
{
    private DataTemplate CreateMenuFlowActivationTemplate()
    {
        return new DataTemplate(() =>
        {
            var tile = new OrderDetailsMenuFlowActivationTile();

            tile.SetBinding(OrderDetailsMenuFlowActivationTile.MenuFlowActivationProperty, new Binding("."));

            // Using this component as the binding source reads IsPastOrder from the component, not
            // from the item's binding context.
            tile.SetBinding(
                OrderDetailsMenuFlowActivationTile.ShowPointsProperty,
                new Binding(nameof(IsPastOrder), converter: new InvertedBoolConverter(), source: this));

            // The converter receives the item first and CartItems second, in this order.
            var menuFlowBinding = new MultiBinding
            {
                Converter = new MenuFlowActivationToMatchingSolbeLioMenuFlowConverter(),
                Bindings =
                {
                    new Binding("."),
                    new Binding(nameof(CartItems), source: this)
                }
            };
            tile.SetBinding(OrderDetailsMenuFlowActivationTile.MenuFlowProperty, menuFlowBinding);

            return tile;
        });
    }
}
