using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        /// <summary>
        /// Builds the per-section template; each template instance binds to one
        /// SolbeLioProductSection through its inherited BindingContext.
        /// </summary>
        private DataTemplate CreateSectionIngredientsTemplate()
        {
            return new DataTemplate(() =>
            {
                var ingredientsLayout = new StackLayout
                {
                    Spacing = 21d,
                    Margin = new Thickness(20d, 0d)
                };

                // The binding path is relative, so Ingredients resolves against the section, not
                // this view.
                ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(SolbeLioProductSection.Ingredients)));
                // Each ingredient item gets its own view from CreateIngredientItemView.
                BindableLayout.SetItemTemplate(ingredientsLayout, new DataTemplate(CreateIngredientItemView));

                return ingredientsLayout;
            });
        }
    }
}
