/*
 * Builds the item template that shows each menu flow activation as a tile bound to both the item
 * and the owning component.
 */
using System;
using ApiService.DTO.OnlineOrder;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components
{
    public partial class OrderDetailsComponent : ContentView
    {
        private DataTemplate CreateMenuFlowActivationTemplate()
        {
            return new DataTemplate(() =>
            {
                var tile = new OrderDetailsMenuFlowActivationTile();

                // The "." path binds the tile to the whole list item rather than to one of its
                // properties.
                tile.SetBinding(OrderDetailsMenuFlowActivationTile.MenuFlowActivationProperty, new Binding("."));

                // Points show only when this component's order has a points redemption request
                // that is neither null nor empty.
                tile.SetBinding(
                    OrderDetailsMenuFlowActivationTile.ShowPointsProperty,
                    new Binding("OnlineOrder.PointsRedemptionRequest", converter: new IsNotNullOrEmptyConverter(), source: this));

                var menuFlowBinding = new MultiBinding
                {
                    Converter = new MenuFlowActivationToMatchingSolbeLioMenuFlowConverter()
                };
                // The converter receives its values in this order: the activation first, then the
                // component's cart items.
                menuFlowBinding.Bindings.Add(new Binding("."));
                menuFlowBinding.Bindings.Add(new Binding("CartItems", source: this));
                tile.SetBinding(OrderDetailsMenuFlowActivationTile.MenuFlowProperty, menuFlowBinding);

                return tile;
            });
        }
    }
}
