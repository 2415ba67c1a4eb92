/*
 * Builds a data template whose pages list the products from PageModel.AvailableProducts in a
 * padded vertical stack, drawing each item with the product template.
 */
namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;
    using SolbeLio.OrderingModule.Models.MenuFlow;
    using SolbeLio.Xamarin.Forms.OrderingModule.Selectors;

    public partial class MenuFlowPageContainer : ContentView
    {
        private DataTemplate CreateProductsPageTemplate()
        {
            // The lambda runs on every instantiation, so each page gets its own layout and
            // binding.
            return new DataTemplate(() =>
            {
                var productsLayout = new StackLayout
                {
                    Spacing = 21d,
                    Padding = new Thickness(20d, 9d, 20d, 0d)
                };

                // The explicit source resolves the path against ContainerHost, not the layout's
                // inherited BindingContext.
                productsLayout.SetBinding(
                    BindableLayout.ItemsSourceProperty,
                    new Binding("PageModel.AvailableProducts", source: ContainerHost));

                BindableLayout.SetItemTemplate(productsLayout, CreateProductTemplate());

                return productsLayout;
            });
        }
    }
}
