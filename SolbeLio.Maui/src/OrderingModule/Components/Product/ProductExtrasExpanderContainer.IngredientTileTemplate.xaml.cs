/*
 * Builds the item template for extra-ingredient tiles in the expander. Each tile binds to one list
 * item for its ingredient, quantity and tap model, and to this container for the shared add limit,
 * tile mode and quantity commands.
 */
using CommunityToolkit.Mvvm.Input;
using Mopups.Interfaces;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.Maui;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.OrderingModule.Pages;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

/// <summary>
/// Container internamente el <see cref="ProductExtrasExpander" /> y permite simplificar la inserción del expander en diferentes contextos de la aplicación encapsulando la configuración inicial y los bindings necesarios.
/// </summary>
public partial class ProductExtrasExpanderContainer : ContentView
{
    /// <summary>
    /// The factory runs once per item, so each tile gets its own bindings and converter instance.
    /// The margin of 8 on the right and bottom spaces neighbouring tiles.
    /// </summary>
    private DataTemplate CreateExtraIngredientTemplate() => new DataTemplate(() =>
    {
        var tile = new ProductIngredientTile
        {
            Margin = new Thickness(0, 0, 8, 8)
        };

        // Setting source to this makes the path resolve against the container rather than the
        // item, so every tile reads the same Extras state.
        tile.SetBinding(ProductIngredientTile.CanAddProperty, new Binding("Extras.CanAddMoreIngredients", source: this));
        tile.SetBinding(ProductIngredientTile.IngredientProperty, new Binding("."));
        // The item itself passes through the converter to build the model the tile uses when
        // tapped.
        tile.SetBinding(ProductIngredientTile.ProductIngredientTappedModelProperty, new Binding(".", converter: new SelectIngredientToProductExtraIngredientTappedModel()));
        tile.SetBinding(ProductIngredientTile.QuantityProperty, new Binding(nameof(SolbeLioProductExtraIngredient.Quantity)));
        tile.SetBinding(ProductIngredientTile.TileModeProperty, new Binding("Extras.TileMode", source: this));
        // The commands are read from the container, so all tiles share them.
        tile.SetBinding(ProductIngredientTile.DecreaseIngredientQuantityCommandProperty, new Binding("DecreaseIngredientQuantityCommand", source: this));
        tile.SetBinding(ProductIngredientTile.IncreaseIngredientQuantityCommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: this));
        tile.SetBinding(ProductIngredientTile.ToggleIngredientCommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: this));

        return tile;
    });
}
