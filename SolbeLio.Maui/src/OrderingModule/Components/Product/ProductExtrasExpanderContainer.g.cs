using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.Maui.CoreModule.Converters;

namespace SolbeLio.Maui.OrderingModule.Components.Product
{
    public partial class ProductExtrasExpanderContainer : global::Microsoft.Maui.Controls.ContentView
    {
        private object LoadExtraIngredientTile()
        {
            var tile = new ProductIngredientTile
            {
                Margin = new Thickness(0d, 0d, 8d, 8d)
            };

            tile.SetBinding(ProductIngredientTile.CanAddProperty, new Binding("Extras.CanAddMoreIngredients", source: this));
            tile.SetBinding(ProductIngredientTile.IngredientProperty, new Binding("."));
            tile.SetBinding(ProductIngredientTile.ProductIngredientTappedModelProperty, new Binding(".", converter: new SelectIngredientToProductExtraIngredientTappedModel()));
            tile.SetBinding(ProductIngredientTile.QuantityProperty, new Binding("Quantity"));
            tile.SetBinding(ProductIngredientTile.TileModeProperty, new Binding("Extras.TileMode", source: this));
            tile.SetBinding(ProductIngredientTile.DecreaseIngredientQuantityCommandProperty, new Binding("DecreaseIngredientQuantityCommand", source: this));
            tile.SetBinding(ProductIngredientTile.IncreaseIngredientQuantityCommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: this));
            tile.SetBinding(ProductIngredientTile.ToggleIngredientCommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: this));

            return tile;
        }
    }
}
