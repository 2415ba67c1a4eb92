/*
 * Builds the item template for product pills in the menu flow. Each pill shows the product name,
 * is selected while its quantity differs from the zero resource, and passes its own item to the
 * host's ProductSelectedCommand on tap. A data trigger swaps the text for a formatted
 * name-and-price string when the unit price passes the greater-than-zero converter.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("OrderingModule/Components/MenuFlow/MenuFlowPageContainer.xaml")]
    public partial class MenuFlowPageContainer : ContentView
    {
        private DataTemplate CreateProductTemplate()
        {
            return new DataTemplate(() =>
            {
                var button = new SelectablePillButton();

                button.SetBinding(SelectablePillButton.IsSelectedProperty,
                    new Binding("Quantity", BindingMode.OneWay, new NotEqualConverter(), FindStaticResource("ZeroValue")));
                // The "." path binds the whole item, so the command receives the product object
                // itself.
                button.SetBinding(SelectablePillButton.CommandParameterProperty, new Binding("."));
                button.SetBinding(SelectablePillButton.CustomTapCommandProperty,
                    new Binding("ProductSelectedCommand", source: ContainerHost));
                button.SetBinding(SelectablePillButton.TextProperty, new Binding("Name"));

                var priceTrigger = new DataTrigger(typeof(SelectablePillButton))
                {
                    Binding = new Binding("UnitDisplayPrice",
                        converter: FindStaticResource("DecimalGreaterThanZeroConverter") as IValueConverter),
                    Value = "True"
                };
                // While the trigger holds, this setter replaces the plain Name text.
                priceTrigger.Setters.Add(new Setter
                {
                    Property = SelectablePillButton.TextProperty,
                    Value = new MultiBinding
                    {
                        StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText,
                        Bindings =
                        {
                            new Binding("Name"),
                            new Binding("UnitDisplayPrice")
                        }
                    }
                });
                button.Triggers.Add(priceTrigger);

                return button;
            });
        }

        private object FindStaticResource(string key)
        {
            // Local resources are checked first, and a null dictionary is skipped.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Keys not found locally are looked up in the application's resources.
            return Application.Current.Resources[key];
        }
    }
}
