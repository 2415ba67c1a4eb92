/*
 * Builds the data template for one product section, showing that section's ingredients as a single
 * horizontally scrolling row.
 */
using BusinessLogic.Core.Models.Product;
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlFilePath("OrderingModule/Components/Product/ProductIngredientExpanderContainer.xaml")]
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        private DataTemplate CreateSectionIngredientsTemplate()
        {
            // The factory runs each time the template creates content, so every section gets its
            // own layout and its own item template.
            return new DataTemplate(() =>
            {
                var ingredientsLayout = new StackLayout
                {
                    Margin = new Thickness(20, 13, 20, 0),
                    Orientation = StackOrientation.Horizontal
                };
                // The path is resolved against each section's binding context, so the row lists
                // that section's Ingredients.
                ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SolbeLioProductSection.Ingredients));
                BindableLayout.SetItemTemplate(ingredientsLayout, CreateIngredientItemTemplate());

                // A horizontal StackLayout does not scroll by itself, so the ScrollView lets rows
                // wider than the screen be scrolled rather than clipped.
                return new ScrollView
                {
                    Orientation = ScrollOrientation.Horizontal,
                    Content = ingredientsLayout
                };
            });
        }
    }
}
