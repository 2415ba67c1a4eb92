/*
 * Builds the item template for the ingredient pills of a product, one SelectablePillButton per
 * ingredient bound to the item's AvailabilityState, Quantity, Name and Price. A tap increases the
 * ingredient quantity, and once the quantity differs from the "ZeroValue" resource the same pill
 * shows as selected and a tap decreases it instead. Both commands, and the ProductSection passed
 * with each tap, come from this container rather than from the item.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ApiService.DTO.Enums;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.OrderingModule.Models.Product;
using MITAREL.DependencyInjection.Abstractions;
using CommunityToolkit.Maui.Converters;
namespace SolbeLio.Maui.OrderingModule.Components.Product;

[XamlFilePath("OrderingModule\\Components\\Product\\ProductIngredientExpanderContainer.xaml")]
public partial class ProductIngredientExpanderContainer : Microsoft.Maui.Controls.ContentView, System.IDisposable
{
    private DataTemplate CreateIngredientPillTemplate()
    {
        // The factory runs each time the template is realized, so every ingredient gets its own
        // button with its own bindings and triggers.
        return new DataTemplate(() =>
        {
            var pillButton = new SelectablePillButton();

            // The pill is hidden for any AvailabilityState other than Available.
            pillButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "AvailabilityState",
                converter: new IsEqualConverter(),
                converterParameter: ProductExclusionState.Available));

            pillButton.Margin = new Thickness(4, 6, 4, 7);

            // IsSelected uses the same Quantity-versus-ZeroValue test as selectedTapTrigger below,
            // so a selected pill is exactly one whose tap decreases.
            pillButton.SetBinding(SelectablePillButton.IsSelectedProperty, new Binding(
                "Quantity",
                BindingMode.OneWay,
                new IsNotEqualConverter(),
                GetStaticResource("ZeroValue")));

            // The increase command is the default, and selectedTapTrigger replaces it while the
            // trigger's condition holds.
            pillButton.SetBinding(SelectablePillButton.CustomTapCommandProperty, new Binding(
                "IncreaseIngredientQuantityCommand",
                source: this));

            pillButton.SetBinding(SelectablePillButton.TextProperty, new Binding("Name"));

            // While the converter reports a positive price, this trigger overrides the plain Name
            // text with Name and Price formatted by the resource string.
            var priceTextTrigger = new DataTrigger(typeof(SelectablePillButton))
            {
                Binding = new Binding("Price", converter: new PriceIsNotNullAndGreaterThanZeroConverter()),
                Value = "True"
            };
            priceTextTrigger.Setters.Add(new Setter
            {
                Property = SelectablePillButton.TextProperty,
                Value = new MultiBinding
                {
                    StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText,
                    Bindings =
                    {
                        new Binding("Name"),
                        new Binding("Price")
                    }
                }
            });
            pillButton.Triggers.Add(priceTextTrigger);

            var selectedTapTrigger = new DataTrigger(typeof(SelectablePillButton))
            {
                Binding = new Binding(
                    "Quantity",
                    BindingMode.OneWay,
                    new IsNotEqualConverter(),
                    GetStaticResource("ZeroValue")),
                Value = "True"
            };
            selectedTapTrigger.Setters.Add(new Setter
            {
                Property = SelectablePillButton.CustomTapCommandProperty,
                Value = new Binding("DecreaseIngredientQuantityCommand", source: this)
            });
            pillButton.Triggers.Add(selectedTapTrigger);

            // The converter pairs the ingredient item with the container's ProductSection, and the
            // resulting object is what either quantity command receives.
            pillButton.SetBinding(SelectablePillButton.CommandParameterProperty, new MultiBinding
            {
                Converter = new SelectIngredientToProductIngredientTappedModel(),
                Bindings =
                {
                    new Binding("."),
                    new Binding("ProductSection", source: this)
                }
            });

            return pillButton;
        });
    }

    /// <summary>
    /// Looks in this view's resources first, then the application's, and returns null when neither
    /// has the key.
    /// </summary>
    private object GetStaticResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;

        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;

        return null;
    }
}
