/*
 * Builds the data template for product rows without pictures, binding each row component to its
 * item and to commands and flags on ContainerHost. When the item's quantity passes the trigger's
 * converter check, a data trigger replaces the add button's command with AddMoreCommand. The
 * converter is looked up through FindResource, which checks this view's resources before the
 * application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContainer : ContentView
    {
        private DataTemplate CreateProductListNoPicTemplate()
        {
            return new DataTemplate(() =>
            {
                var component = new MenuFlowProductListNoPicComponent();

                component.SetBinding(MenuFlowProductListNoPicComponent.CanAddMoreProperty,
                    new Binding("PageModel.CanAddMoreProducts", source: ContainerHost));
                component.SetBinding(MenuFlowProductListNoPicComponent.HideDividerProperty,
                    new Binding("IsLastOnPage"));
                // "." binds the whole list item as the component's product model.
                component.SetBinding(MenuFlowProductListNoPicComponent.MenuFlowProductModelProperty,
                    new Binding("."));
                component.SetBinding(MenuFlowProductListNoPicComponent.AddButtonCommandProperty,
                    new Binding("ProductTappedCommand", source: ContainerHost));
                component.SetBinding(MenuFlowProductListNoPicComponent.RemoveButtonCommandProperty,
                    new Binding("RemoveButtonCommand", source: ContainerHost));

                // The trigger compares the converter's output with the string "True", so the add
                // command switches only when that value matches, and the trigger's setter is
                // undone when the condition stops holding.
                var hasQuantityTrigger = new DataTrigger(typeof(MenuFlowProductListNoPicComponent))
                {
                    Binding = new Binding("Quantity",
                        converter: FindResource("GreaterThanZeroConverter") as IValueConverter),
                    Value = "True"
                };
                hasQuantityTrigger.Setters.Add(new Setter
                {
                    Property = MenuFlowProductListNoPicComponent.AddButtonCommandProperty,
                    Value = new Binding("AddMoreCommand", source: ContainerHost)
                });
                component.Triggers.Add(hasQuantityTrigger);

                return component;
            });
        }

        private object FindResource(string key)
        {
            // View-level resources take precedence over application resources, and a key found in
            // neither place yields null.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue;

            return null;
        }
    }
}
