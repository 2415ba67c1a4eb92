/*
 * Builds a data template whose layout wraps product views in rows, bound to the host page model's
 * available products.
 */
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContainer : ContentView
    {
        #region Templates

        /// <summary>
        /// Each time the returned template is instantiated, its factory builds a new FlexLayout.
        /// </summary>
        private DataTemplate CreateAvailableProductsTemplate(DataTemplate productTemplate) =>
            new DataTemplate(() =>
            {
                var productsLayout = new FlexLayout
                {
                    Margin = new Thickness(17, 9, 0, 0),
                    AlignContent = FlexAlignContent.Start,
                    AlignItems = FlexAlignItems.Center,
                    Direction = FlexDirection.Row,
                    JustifyContent = FlexJustify.Start,
                    Wrap = FlexWrap.Wrap
                };

                // An explicit source of ContainerHost makes the path resolve against the host,
                // whatever binding context the template receives.
                productsLayout.SetBinding(
                    BindableLayout.ItemsSourceProperty,
                    new Binding("PageModel.AvailableProducts", source: ContainerHost));

                // Each available product is rendered with the supplied productTemplate, wrapping
                // onto new lines when a row fills.
                BindableLayout.SetItemTemplate(productsLayout, productTemplate);

                return productsLayout;
            });

        #endregion
    }
}
