/*
 * Builds a pill button for one menu product, bound to the product as its binding context; it shows
 * as selected while Quantity differs from the ZeroValue resource, and tapping it sends the product
 * to the host's ProductSelectedCommand.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow {

    public partial class MenuFlowPageContainer : ContentView {

        private View CreateProductPill() {
            var pill = new SelectablePillButton {
                Margin = new Thickness(4, 6, 4, 7)
            };

            pill.SetBinding(SelectablePillButton.IsSelectedProperty,
                new Binding("Quantity", BindingMode.OneWay, new NotEqualConverter(), FindResource("ZeroValue")));
            // Binding to "." passes the whole product object as the command parameter.
            pill.SetBinding(SelectablePillButton.CommandParameterProperty, new Binding("."));
            // The command is looked up on ContainerHost, not on the product, so every pill shares
            // the host's handler.
            pill.SetBinding(SelectablePillButton.CustomTapCommandProperty,
                new Binding("ProductSelectedCommand", source: ContainerHost));
            pill.SetBinding(SelectablePillButton.TextProperty, new Binding("Name"));

            // While this converter returns a value matching "True", the plain Name text is
            // replaced by name plus price.
            var priceTrigger = new DataTrigger(typeof(SelectablePillButton)) {
                Binding = new Binding("UnitDisplayPrice",
                    converter: (IValueConverter)FindResource("DecimalGreaterThanZeroConverter")),
                Value = "True"
            };

            var nameWithPrice = new MultiBinding {
                StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText
            };
            nameWithPrice.Bindings.Add(new Binding("Name"));
            nameWithPrice.Bindings.Add(new Binding("UnitDisplayPrice"));

            // The MultiBinding refreshes the text when either Name or UnitDisplayPrice changes.
            priceTrigger.Setters.Add(new Setter {
                Property = SelectablePillButton.TextProperty,
                Value = nameWithPrice
            });
            pill.Triggers.Add(priceTrigger);

            return pill;
        }
    }
}
