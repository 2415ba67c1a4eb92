/*
 * Builds in code the item template for ingredient pills, where each pill is a SelectablePillButton
 * bound to an item's Name, ExtraPrice and Quantity, with tap commands read from root. Whether
 * Quantity differs from the ZeroValue resource drives both the selected look and which command a
 * tap runs.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Converters;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductExtrasExpanderContainer : ContentView
{
    private sealed partial class PillListTemplateLoader
    {
        internal sealed partial class PillItemTemplateLoader
        {
            internal object LoadDataTemplate()
            {
                object zeroValue = null;
                // ZeroValue is looked up in root's resources first, then in the application's; if
                // neither has it, zeroValue stays null and Quantity is compared against null.
                if (root is not VisualElement rootElement || !rootElement.Resources.TryGetValue("ZeroValue", out zeroValue))
                    Application.Current?.Resources.TryGetValue("ZeroValue", out zeroValue);

                var pillButton = new SelectablePillButton
                {
                    Margin = new Thickness(4d, 6d, 4d, 7d),
                };

                // Selected whenever Quantity is not equal to zeroValue, using the same test as the
                // trigger below.
                pillButton.SetBinding(
                    SelectablePillButton.IsSelectedProperty,
                    new Binding("Quantity", BindingMode.OneWay, new IsNotEqualConverter(), zeroValue));
                // The whole item is converted into the tap model, so the increase and decrease
                // commands both receive the same parameter.
                pillButton.SetBinding(
                    SelectablePillButton.CommandParameterProperty,
                    new Binding(".", converter: new SelectIngredientToProductExtraIngredientTappedModel()));
                pillButton.SetBinding(
                    SelectablePillButton.CustomTapCommandProperty,
                    new Binding("IncreaseIngredientQuantityCommand", source: root));
                pillButton.SetBinding(
                    SelectablePillButton.TextProperty,
                    new Binding("Name"));

                // When ExtraPrice counts as set and above zero, the plain Name text is replaced by
                // the resource format filled with Name, then ExtraPrice.
                var priceTrigger = new DataTrigger(typeof(SelectablePillButton))
                {
                    Binding = new Binding("ExtraPrice", converter: new PriceIsNotNullAndGreaterThanZeroConverter()),
                    Value = "True",
                };
                var nameWithPrice = new MultiBinding
                {
                    StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText,
                };
                nameWithPrice.Bindings.Add(new Binding("Name"));
                nameWithPrice.Bindings.Add(new Binding("ExtraPrice"));
                priceTrigger.Setters.Add(new Setter
                {
                    Property = SelectablePillButton.TextProperty,
                    Value = nameWithPrice,
                });
                pillButton.Triggers.Add(priceTrigger);

                // While the pill is selected, a tap decreases instead of increases; once Quantity
                // is back to zeroValue, the trigger stops applying and the increase binding takes
                // effect again.
                var selectedTrigger = new DataTrigger(typeof(SelectablePillButton))
                {
                    Binding = new Binding("Quantity", BindingMode.OneWay, new IsNotEqualConverter(), zeroValue),
                    Value = "True",
                };
                selectedTrigger.Setters.Add(new Setter
                {
                    Property = SelectablePillButton.CustomTapCommandProperty,
                    Value = new Binding("DecreaseIngredientQuantityCommand", source: root),
                });
                pillButton.Triggers.Add(selectedTrigger);

                return pillButton;
            }
        }
    }
}
