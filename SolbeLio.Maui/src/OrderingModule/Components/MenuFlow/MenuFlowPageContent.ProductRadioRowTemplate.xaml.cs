/*
 * Builds the item template for a product list as a grid holding a radio indicator and a name
 * label. Tapping anywhere on a row runs this view's ProductSelectedCommand with that row's
 * product. The radio shows selected when the product's Quantity differs from the "ZeroValue"
 * resource, which FindResource looks up through the parent chain. The label shows the name alone,
 * or the name with its price when UnitPrice is not zero.
 */
using CommunityToolkit.Maui.Converters;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models.MenuFlow;
using RadioButton = SolbeLio.Maui.CoreModule.Components.Buttons.RadioButton;
using ToolboxColors = SolbeLio.Maui.CoreModule.Toolbox.Colors;
using ToolboxStyles = SolbeLio.Maui.CoreModule.Toolbox.Styles;


namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageContent : ContentView
{
    /// <summary>
    /// The factory overload calls CreateProductItem for every item the list realizes, so each row
    /// gets its own controls and bindings.
    /// </summary>
    private DataTemplate CreateProductTemplate() => new DataTemplate(CreateProductItem);

    private View CreateProductItem()
    {
        var grid = new Grid
        {
            ColumnSpacing = 11,
            Margin = new Thickness(0, 0, 8, 8),
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(18)),
                new ColumnDefinition(GridLength.Star)
            }
        };

        var tapGestureRecognizer = new TapGestureRecognizer();
        // The source is set to this view because the command lives here, not on the item that
        // serves as the row's binding context.
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(ProductSelectedCommand), source: this));
        // The "." path passes the whole bound product as the command parameter.
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        grid.GestureRecognizers.Add(tapGestureRecognizer);

        // The radio is input-transparent so that taps fall through to the grid's recognizer
        // instead of being taken by the button.
        var radioButton = new RadioButton
        {
            InputTransparent = true
        };
        Grid.SetColumn(radioButton, 0);
        // "ZeroValue" is resolved once, when the row is built; if no resource has that key,
        // FindResource returns null and Quantity is compared against null.
        radioButton.SetBinding(
            RadioButton.IsSelectedProperty,
            new Binding(
                nameof(SolbeLioMenuFlowProduct.Quantity),
                BindingMode.OneWay,
                new IsNotEqualConverter(),
                FindResource("ZeroValue")));
        grid.Children.Add(radioButton);

        var label = new Label
        {
            Style = ToolboxStyles.SecondarySmallBody,
            VerticalOptions = LayoutOptions.Center,
            TextColor = ToolboxColors.TextDark
        };
        Grid.SetColumn(label, 1);
        label.SetBinding(Label.TextProperty, new Binding(nameof(SolbeLioMenuFlowProduct.Name)));

        // The trigger fires when UnitPrice differs from 0m. It then replaces the plain name
        // binding with the formatted name-and-price text.
        var priceTrigger = new DataTrigger(typeof(Label))
        {
            Binding = new Binding(
                nameof(SolbeLioMenuFlowProduct.UnitPrice),
                converter: new IsNotEqualConverter(),
                converterParameter: 0m),
            Value = "True"
        };
        priceTrigger.Setters.Add(new Setter
        {
            Property = Label.TextProperty,
            Value = new MultiBinding
            {
                StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText,
                Bindings =
                {
                    new Binding(nameof(SolbeLioMenuFlowProduct.Name)),
                    new Binding(nameof(SolbeLioMenuFlowProduct.UnitPrice))
                }
            }
        });
        label.Triggers.Add(priceTrigger);
        grid.Children.Add(label);

        return grid;
    }

    private object FindResource(string key)
    {
        // Starts at this view, so the nearest ancestor that defines the key wins over outer ones.
        for (Element element = this; element != null; element = element.Parent)
        {
            if (element is VisualElement visualElement && visualElement.Resources.TryGetValue(key, out var value))
            {
                return value;
            }
        }

        // Application resources serve as the fallback; null is returned when neither source has
        // the key.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
        {
            return applicationValue;
        }

        return null;
    }
}
