/*
 * Builds the template that MAUI uses to create each product tile in this menu-flow view. Each tile
 * binds its product to the item it is showing. Its add-more state and its commands bind to this
 * view rather than to the item. GetResourceValue supplies the compare value for the add-more flag.
 */
namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.OrderingModule.Models.MenuFlow;

[XamlFilePath("OrderingModule\\Components\\MenuFlow\\MenuFlowPageContent.xaml")]
public partial class MenuFlowPageContent : ContentView
{
    private DataTemplate CreateProductTileTemplate()
    {
        // The factory runs once for each tile created, so every tile gets its own converter and
        // resource lookup.
        return new DataTemplate(() =>
        {
            var tile = new MenuFlowProductTile();

            tile.SetBinding(
                MenuFlowProductTile.CanAddMoreProperty,
                new Binding("PageModel.CanAddMore", source: this));

            // The converter turns PageMaxQuantity into the add-more button flag, using the
            // OneValue resource as its compare value.
            var hasAddMoreConverter = new IsNullOrGreaterThanConverter
            {
                CompareValue = GetResourceValue<int>("OneValue")
            };
            tile.SetBinding(
                MenuFlowProductTile.HasAddMoreButtonProperty,
                new Binding("PageModel.PageMaxQuantity", converter: hasAddMoreConverter, source: this));

            // This binds the tile's product to its binding context, which is the
            // SolbeLioMenuFlowProduct item itself.
            tile.SetBinding(
                MenuFlowProductTile.ProductProperty,
                static (SolbeLioMenuFlowProduct product) => product);

            tile.SetBinding(
                MenuFlowProductTile.AddMoreCommandProperty,
                new Binding("AddMoreCommand", source: this));

            tile.SetBinding(
                MenuFlowProductTile.RemoveButtonCommandProperty,
                new Binding("RemoveButtonCommand", source: this));

            tile.SetBinding(
                MenuFlowProductTile.TappedCommandProperty,
                new Binding("ProductTappedCommand", source: this));

            return tile;
        });
    }

    /// <summary>
    /// Looks up a resource in this view's resources first, then in the application's resources.
    /// </summary>
    private T GetResourceValue<T>(string key)
    {
        object value;
        if (Resources.TryGetValue(key, out value))
        {
            // A stored value of another type makes this cast throw instead of falling through.
            return (T)value;
        }

        var application = Application.Current;
        if (application != null && application.Resources.TryGetValue(key, out value))
        {
            return (T)value;
        }

        // A key found in neither place yields the type's default, so an int resource gives 0.
        return default;
    }
}
