/*
 * Builds the row template for a list of extra ingredients, each row being a
 * ProductIngredientListNoPicComponent. Row data comes from each item's binding context, while the
 * add limit and the quantity commands come from this container and are shared by every row.
 */
using CommunityToolkit.Common;
using SolbeLio.Maui.CoreModule.Enums;
using SolbeLio.Maui.CoreModule.Interfaces;
using SolbeLio.Maui.CoreModule.Views.Product;
using SolbeLio.OrderingModule.Interfaces.ViewModels;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.Services;
using Microsoft.Maui.Layouts;
using SolbeLio.Maui.OrderingModule.Components.AppHeader;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.OrderingModule.Models;
using SolbeLio.Maui.CoreModule.Views.MenuItem;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.Maui.CoreModule.Converters;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductExtrasExpanderContainer : IPopUpComponent
{
    private DataTemplate CreateExtraIngredientTemplate()
    {
        // The factory runs each time the template is instantiated, so every row gets its own
        // component.
        return new DataTemplate(() =>
        {
            var ingredientComponent = new ProductIngredientListNoPicComponent();

            // source: this binds to the container, not the row's item, so all rows show the same
            // Extras.CanAddMoreIngredients value.
            ingredientComponent.SetBinding(
                ProductIngredientListNoPicComponent.CanAddMoreProperty,
                new Binding("Extras.CanAddMoreIngredients", source: this));

            // Path "." binds the whole list item from the row's binding context.
            ingredientComponent.SetBinding(
                ProductIngredientListNoPicComponent.IngredientProperty,
                new Binding("."));

            // The converter turns that same item into the model the component uses for taps.
            ingredientComponent.SetBinding(
                ProductIngredientListNoPicComponent.IngredientTappedModelProperty,
                new Binding(".", converter: new SelectIngredientToProductExtraIngredientTappedModel()));

            // Both quantity commands are taken from the container, so every row invokes the same
            // command instances.
            ingredientComponent.SetBinding(
                ProductIngredientListNoPicComponent.DecreaseIngredientQuantityCommandProperty,
                new Binding(nameof(DecreaseIngredientQuantityCommand), source: this));

            ingredientComponent.SetBinding(
                ProductIngredientListNoPicComponent.IncreaseIngredientQuantityCommandProperty,
                new Binding(nameof(IncreaseIngredientQuantityCommand), source: this));

            return ingredientComponent;
        });
    }
}
