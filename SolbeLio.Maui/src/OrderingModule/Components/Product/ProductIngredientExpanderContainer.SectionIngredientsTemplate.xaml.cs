/*
 * Lays out each product section as a padded vertical stack that generates one child view per item
 * in that section's Ingredients, using CreateIngredientItemView for each view.
 */
using SolbeLio.OrderingModule.Models.Product;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Components.Product
{
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        /// <summary>
        /// Builds the per-section template; each template instance binds to one
        /// SolbeLioProductSection through its inherited BindingContext.
        /// </summary>
        private DataTemplate CreateSectionIngredientsTemplate()
        {
            // The factory runs once per template instance, so each section gets its own layout and
            // binding.
            return new DataTemplate(() =>
            {
                var ingredientsLayout = new VerticalStackLayout
                {
                    Spacing = 21d,
                    Margin = new Thickness(20d, 0d)
                };

                // The path has no source, so it resolves against the section inherited as
                // BindingContext.
                ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(SolbeLioProductSection.Ingredients)));
                // Passing the method as the factory builds a fresh view for every ingredient.
                BindableLayout.SetItemTemplate(ingredientsLayout, new DataTemplate(CreateIngredientItemView));

                return ingredientsLayout;
            });
        }
    }
}
