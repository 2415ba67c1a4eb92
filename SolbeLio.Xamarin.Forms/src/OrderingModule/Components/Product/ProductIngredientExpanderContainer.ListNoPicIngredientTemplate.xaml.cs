/*
 * Builds in code the view for one ingredient row, a no-picture ingredient component bound both to
 * the row's item and to the named host element. Values without an explicit source, such as the
 * ingredient and its availability, resolve against the component's binding context. Section state
 * and the quantity commands come from the host instead.
 */
using global::Xamarin.Forms;
using global::Xamarin.CommunityToolkit.Converters;
using ApiService.DTO.Enums;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    /// <summary>
    /// Container with expander and foodstuff list
    /// </summary>
    public partial class ProductIngredientExpanderContainer : global::Xamarin.Forms.ContentView
    {
        private object LoadIngredientTemplate()
        {
            // The host supplies ProductSection and the commands bound below.
            var host = FindByName("ProductIngredientExpanderContainerHost");

            var ingredient = new ProductIngredientListNoPicComponent();
            // The row is visible only while AvailabilityState equals the enum's default (zero)
            // value.
            ingredient.SetBinding(IsVisibleProperty, new Binding("AvailabilityState", converter: new EqualConverter(), converterParameter: default(ProductExclusionState)));
            ingredient.SetBinding(ProductIngredientListNoPicComponent.CanAddMoreProperty, new Binding("ProductSection.CanAddMoreIngredients", source: host));
            // "." binds the whole binding-context item, the ingredient itself.
            ingredient.SetBinding(ProductIngredientListNoPicComponent.IngredientProperty, new Binding("."));
            ingredient.SetBinding(ProductIngredientListNoPicComponent.DecreaseIngredientQuantityCommandProperty, new Binding("DecreaseIngredientQuantityCommand", source: host));
            ingredient.SetBinding(ProductIngredientListNoPicComponent.IncreaseIngredientQuantityCommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: host));

            // Joins the ingredient and the host's ProductSection into one tap model; the converter
            // receives the values in the order they are added.
            var tappedModel = new MultiBinding
            {
                Converter = new SelectIngredientToProductIngredientTappedModel()
            };
            tappedModel.Bindings.Add(new Binding("."));
            tappedModel.Bindings.Add(new Binding("ProductSection", source: host));
            ingredient.SetBinding(ProductIngredientListNoPicComponent.IngredientTappedModelProperty, tappedModel);

            return ingredient;
        }
    }
}
