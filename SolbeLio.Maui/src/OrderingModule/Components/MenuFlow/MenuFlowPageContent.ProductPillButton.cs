/*
 * Builds the selectable pill button for one product, bound to the item's Quantity, Name and
 * UnitPrice. It shows as selected while Quantity is non-zero, a tap runs this view's
 * ProductSelectedCommand with the item as parameter, and a trigger adds the price to the label
 * when UnitPrice is non-zero.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components.Buttons;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageContent : ContentView
{
    private object CreateProductPillButton()
    {
        var productButton = new SelectablePillButton { Margin = new Thickness(0, 12, 0, 20) };

        // ZeroValue comes from this view's resources, falling back to the application's.
        if (!Resources.TryGetValue("ZeroValue", out var zeroValue))
            Application.Current?.Resources.TryGetValue("ZeroValue", out zeroValue);

        productButton.SetBinding(SelectablePillButton.IsSelectedProperty,
            new Binding("Quantity", BindingMode.OneWay, new IsNotEqualConverter(), zeroValue));
        // SelfPath passes the binding context itself.
        productButton.SetBinding(SelectablePillButton.CommandParameterProperty, new Binding(Binding.SelfPath));
        productButton.SetBinding(SelectablePillButton.CustomTapCommandProperty,
            new Binding(nameof(ProductSelectedCommand), source: this));
        productButton.SetBinding(SelectablePillButton.TextProperty, new Binding("Name"));

        // The trigger fires when the converter result matches "True", so a zero price keeps the
        // plain Name text.
        var priceTrigger = new DataTrigger(typeof(SelectablePillButton))
        {
            Binding = new Binding("UnitPrice", converter: new IsNotEqualConverter(), converterParameter: 0m),
            Value = "True"
        };

        var nameWithPrice = new MultiBinding { StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText };
        nameWithPrice.Bindings.Add(new Binding("Name"));
        nameWithPrice.Bindings.Add(new Binding("UnitPrice"));

        priceTrigger.Setters.Add(new Setter { Property = SelectablePillButton.TextProperty, Value = nameWithPrice });
        productButton.Triggers.Add(priceTrigger);

        return productButton;
    }
}
