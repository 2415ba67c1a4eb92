/*
 * Builds a horizontally scrolling row of product items for the menu flow container, bound to the
 * host page model's available products.
 */
using SolbeLio.OrderingModule.Models.MenuFlow;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContainer : ContentView
    {
        /// <summary>
        /// Pairs a product with a fixed true flag.
        /// </summary>
        private static (SolbeLioMenuFlowProduct, bool) ToProductEntry(SolbeLioMenuFlowProduct product)
        {
            return (product, true);
        }

        private DataTemplate CreateAvailableProductsTemplate()
        {
            return new DataTemplate(() =>
            {
                var productsLayout = new StackLayout
                {
                    Spacing = 8,
                    Orientation = StackOrientation.Horizontal
                };
                // The explicit source resolves the path against ContainerHost instead of the
                // template's own binding context, so every copy of the template shows the same
                // product list.
                productsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("PageModel.AvailableProducts", source: ContainerHost));
                BindableLayout.SetItemTemplate(productsLayout, CreateAvailableProductItemTemplate());

                return new ScrollView
                {
                    Padding = new Thickness(19, 9, 0, 0),
                    Orientation = ScrollOrientation.Horizontal,
                    Content = productsLayout
                };
            });
        }
    }
}
