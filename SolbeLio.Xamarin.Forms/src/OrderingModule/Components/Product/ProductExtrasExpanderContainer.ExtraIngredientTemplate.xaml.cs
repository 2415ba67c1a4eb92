/*
 * Builds the row template for the extras list: each row is a ProductIngredientListNoPicComponent
 * that takes its ingredient from the row's own item. The add-limit flag and both quantity commands
 * are bound to the shared host object, so every row reads the same limit and calls the same
 * commands.
 */
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    public partial class ProductExtrasExpanderContainer : ContentView
    {
        private DataTemplate CreateExtraIngredientTemplate()
        {
            // The factory runs once for each row, so every item gets its own component.
            return new DataTemplate(() =>
            {
                var ingredientComponent = new ProductIngredientListNoPicComponent();
                // The explicit source makes this path resolve on the host rather than on the row's
                // item.
                ingredientComponent.SetBinding(
                    ProductIngredientListNoPicComponent.CanAddMoreProperty,
                    new Binding("Extras.CanAddMoreIngredients", source: this.ProductExtrasExpanderContainerHost));
                ingredientComponent.SetBinding(
                    ProductIngredientListNoPicComponent.IngredientProperty,
                    new Binding("."));
                // The converter passes a tapped model built from the item, not the raw item.
                ingredientComponent
                    .SetBinding(
                        ProductIngredientListNoPicComponent.IngredientTappedModelProperty,
                        new Binding(".",
                            converter: new CoreModule.Converters.SelectIngredientToProductExtraIngredientTappedModel()));
                ingredientComponent.SetBinding(
                    ProductIngredientListNoPicComponent.DecreaseIngredientQuantityCommandProperty,
                    new Binding("DecreaseIngredientQuantityCommand", source: this.ProductExtrasExpanderContainerHost));
                ingredientComponent.SetBinding(
                    ProductIngredientListNoPicComponent.IncreaseIngredientQuantityCommandProperty,
                    new Binding("IncreaseIngredientQuantityCommand", source: this.ProductExtrasExpanderContainerHost));
                return ingredientComponent;
            });
        }
    }
}
