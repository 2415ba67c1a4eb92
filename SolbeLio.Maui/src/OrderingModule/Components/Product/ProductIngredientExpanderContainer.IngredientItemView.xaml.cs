/*
 * Builds the code-defined row for one ingredient in the product ingredient expander, bound to a
 * SolbeLioProductIngredient as its binding context. Tapping the row sends the ingredient and this
 * container's ProductSection, combined by a converter, to one of this container's quantity
 * commands: increase while Quantity equals the ZeroValue resource, decrease otherwise. The radio
 * button and label only show that state, and the label adds a price when the ingredient has one.
 */
using System;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Devices;
using Microsoft.Maui;
using ApiService.DTO.Enums;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;
using Microsoft.Maui.Controls.Internals;
using IMultiValueConverter = Microsoft.Maui.Controls.IMultiValueConverter;
using RadioButton = SolbeLio.Maui.CoreModule.Components.Buttons.RadioButton;
using ToolboxColors = SolbeLio.Maui.CoreModule.Toolbox.Colors;
using ToolboxStyles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductIngredientExpanderContainer
{
    /// <summary>
    /// Returns a new row on each call; item data comes from the binding context, while the commands
    /// and ProductSection come from this container.
    /// </summary>
    private View CreateIngredientItemView()
    {
        // ZeroValue is looked up on this container first, then on the application; it is the value
        // Quantity is compared with to decide whether the ingredient is chosen.
        if (!Resources.TryGetValue("ZeroValue", out var zeroValue))
            Application.Current?.Resources.TryGetValue("ZeroValue", out zeroValue);

        var layout = new HorizontalStackLayout
        {
            Spacing = 11,
            Margin = new Thickness(0, 0, 8, 8)
        };
        // Rows whose AvailabilityState is anything other than Available are hidden, not removed.
        layout.SetBinding(VisualElement.IsVisibleProperty,
            new Binding(nameof(SolbeLioProductIngredient.AvailabilityState),
                converter: new IsEqualConverter(),
                converterParameter: ProductExclusionState.Available));

        var tapGesture = new TapGestureRecognizer();
        // Increase is the default command; the trigger below swaps in decrease once Quantity is
        // non-zero, so one tap adds the ingredient and the next removes it.
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
            new Binding(nameof(IncreaseIngredientQuantityCommand), source: this));
        // The converter receives the row's ingredient and then the container's ProductSection, in
        // that order, and builds the command parameter from them.
        var tapParameter = new MultiBinding { Converter = new SelectIngredientToProductIngredientTappedModel() };
        tapParameter.Bindings.Add(new Binding("."));
        tapParameter.Bindings.Add(new Binding(nameof(ProductSection), source: this));
        tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, tapParameter);
        layout.GestureRecognizers.Add(tapGesture);
        // The row's own name scope lets the trigger below find the gesture by name.
        INameScope nameScope = new NameScope();
        nameScope.RegisterName(nameof(tapGesture), tapGesture);
        NameScope.SetNameScope(layout, nameScope);

        // The converter's boolean result is matched against "True", so the trigger is active while
        // Quantity differs from ZeroValue; when it turns inactive, the command returns to
        // increase.
        var hasQuantityTrigger = new DataTrigger(typeof(HorizontalStackLayout))
        {
            Binding = new Binding(nameof(SolbeLioProductIngredient.Quantity), BindingMode.OneWay,
                new IsNotEqualConverter(), zeroValue),
            Value = "True"
        };
        hasQuantityTrigger.Setters.Add(new Setter
        {
            TargetName = nameof(tapGesture),
            Property = TapGestureRecognizer.CommandProperty,
            Value = new Binding(nameof(DecreaseIngredientQuantityCommand), source: this)
        });
        layout.Triggers.Add(hasQuantityTrigger);

        // Input transparent so taps reach the row's gesture rather than the radio button.
        var radioButton = new RadioButton { InputTransparent = true };
        radioButton.SetBinding(RadioButton.IsSelectedProperty,
            new Binding(nameof(SolbeLioProductIngredient.Quantity), BindingMode.OneWay,
                new IsNotEqualConverter(), zeroValue));
        layout.Children.Add(radioButton);

        var nameLabel = new Label
        {
            Style = ToolboxStyles.TinyLabel,
            VerticalOptions = LayoutOptions.Center,
            TextColor = ToolboxColors.TextPrimary
        };
        nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(SolbeLioProductIngredient.Name)));

        // When Price is not null, the text changes from the name alone to, for Price 1.5, "Cheese
        // + $1.50", always with two decimals.
        var hasPriceTrigger = new DataTrigger(typeof(Label))
        {
            Binding = new Binding(nameof(SolbeLioProductIngredient.Price), converter: new IsNotNullConverter()),
            Value = "True"
        };
        var nameWithPrice = new MultiBinding { StringFormat = "{0} + ${1:0.00}" };
        nameWithPrice.Bindings.Add(new Binding(nameof(SolbeLioProductIngredient.Name)));
        nameWithPrice.Bindings.Add(new Binding(nameof(SolbeLioProductIngredient.Price)));
        hasPriceTrigger.Setters.Add(new Setter
        {
            Property = Label.TextProperty,
            Value = nameWithPrice
        });
        nameLabel.Triggers.Add(hasPriceTrigger);
        layout.Children.Add(nameLabel);

        return layout;
    }
}
