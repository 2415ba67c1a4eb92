/*
 * Builds a wrapping row of ingredient views for one product extra section, bound to that section's
 * ingredient list and drawn through a shared item template.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product
{
    public partial class ProductExtrasExpanderContainer : ContentView
    {
        /// <summary>
        /// Returns the layout typed as object, so callers get no compile-time View type.
        /// </summary>
        private object CreateExtraSectionIngredientsLayout()
        {
            var ingredientsLayout = new FlexLayout
            {
                Margin = new Thickness(20, 13, 20, 0),
                AlignContent = FlexAlignContent.Start,
                AlignItems = FlexAlignItems.Center,
            };

            // Resolves against the inherited BindingContext, which must be a
            // SolbeLioProductExtraSection; each ingredient becomes one child view.
            ingredientsLayout.SetBinding(
                BindableLayout.ItemsSourceProperty,
                static (SolbeLioProductExtraSection section) => section.Ingredients);

            // Row direction plus Wrap flows ingredients left to right onto new lines when width
            // runs out, with AlignContent Start packing those lines at the top.
            ingredientsLayout.Direction = FlexDirection.Row;
            ingredientsLayout.JustifyContent = FlexJustify.Start;
            ingredientsLayout.Wrap = FlexWrap.Wrap;

            // CreateExtraIngredientTemplate is called once here, so every ingredient item shares
            // one template.
            BindableLayout.SetItemTemplate(ingredientsLayout, CreateExtraIngredientTemplate());

            return ingredientsLayout;
        }
    }
}
