/*
 * Builds the row template for a product list without pictures, binding each row component to its
 * product item and to commands on this page. A data trigger swaps the add command for the add-more
 * command once the item's quantity is above zero. The trigger's converter is looked up in page
 * resources first, then in application resources.
 */
namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContent : ContentView
    {
        private DataTemplate CreateProductListNoPicTemplate()
        {
            return new DataTemplate(() =>
            {
                var productView = new MenuFlowProductListNoPicComponent();
                // Bindings that set source to this page ignore the row's binding context; the
                // others bind to the product item.
                productView.SetBinding(MenuFlowProductListNoPicComponent.CanAddMoreProperty, new Binding("PageModel.CanAddMore", source: this));
                productView.SetBinding(MenuFlowProductListNoPicComponent.HideDividerProperty, new Binding("IsLastOnPage"));
                productView.SetBinding(MenuFlowProductListNoPicComponent.MenuFlowProductModelProperty, new Binding("."));
                productView.SetBinding(MenuFlowProductListNoPicComponent.AddButtonCommandProperty, new Binding("ProductTappedCommand", source: this));
                productView.SetBinding(MenuFlowProductListNoPicComponent.RemoveButtonCommandProperty, new Binding("RemoveButtonCommand", source: this));

                // The trigger fires when the converter's output matches the string "True".
                var hasQuantityTrigger = new DataTrigger(typeof(MenuFlowProductListNoPicComponent))
                {
                    Binding = new Binding("Quantity", converter: FindConverter("GreaterThanZeroConverter")),
                    Value = "True"
                };
                hasQuantityTrigger.Setters.Add(new Setter
                {
                    Property = MenuFlowProductListNoPicComponent.AddButtonCommandProperty,
                    Value = new Binding("AddMoreCommand", source: this)
                });
                productView.Triggers.Add(hasQuantityTrigger);

                return productView;
            });
        }

        private IValueConverter FindConverter(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value as IValueConverter;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            return null;
        }
    }
}
