/*
 * Builds the item template for the menu flow's product list: each tile shows its own list item as
 * the product, while its add-more state, add-more button visibility and three commands all bind to
 * ContainerHost.
 */
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContainer : ContentView
    {
        private DataTemplate CreateProductTileTemplate()
        {
            // The factory runs once per created tile, so each tile gets fresh bindings and its own
            // converter instance.
            return new DataTemplate(() =>
            {
                var tile = new MenuFlowProductTile();

                tile.SetBinding(MenuFlowProductTile.CanAddMoreProperty,
                    new Binding("PageModel.CanAddMoreProducts", source: ContainerHost));

                // The (int) cast needs the "OneValue" resource to be a boxed int, or tile creation
                // throws InvalidCastException.
                var maxQuantityConverter = new IsNullOrGreaterThanConverter
                {
                    CompareValue = (int)FindResource("OneValue")
                };
                tile.SetBinding(MenuFlowProductTile.HasAddMoreButtonProperty,
                    new Binding("PageModel.PageMaxQuantity", converter: maxQuantityConverter, source: ContainerHost));

                // Path "." binds to the tile's binding context, the list item itself, not
                // ContainerHost.
                tile.SetBinding(MenuFlowProductTile.ProductProperty, new Binding("."));

                tile.SetBinding(MenuFlowProductTile.AddMoreCommandProperty,
                    new Binding("AddMoreCommand", source: ContainerHost));

                tile.SetBinding(MenuFlowProductTile.RemoveButtonCommandProperty,
                    new Binding("RemoveButtonCommand", source: ContainerHost));

                tile.SetBinding(MenuFlowProductTile.TappedCommandProperty,
                    new Binding("ProductTappedCommand", source: ContainerHost));

                return tile;
            });
        }
    }
}
