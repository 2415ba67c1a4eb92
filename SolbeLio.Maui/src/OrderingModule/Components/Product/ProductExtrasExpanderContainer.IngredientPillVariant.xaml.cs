/*
 * Builds the item template that renders each extra ingredient as a selectable pill button bound to
 * the item's Quantity, Name and ExtraPrice. While Quantity equals the ZeroValue resource, a tap
 * runs this container's IncreaseIngredientQuantityCommand; otherwise a data trigger swaps in
 * DecreaseIngredientQuantityCommand. In both cases the command receives the item converted to a
 * tapped model. A second trigger replaces the plain name with a name-and-price format when the
 * price converter reports true.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.OrderingModule.Components.Product.Initialization.Base;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductExtrasExpanderContainer : ContentView
{
    // Grid children references
    private ProductExtrasExpanderContainerHost? _productExtrasExpanderContainerHost;
    private VerticalStackLayout? _productExtrasExpanderContainerHostContent;
    private VerticalStackLayout? _productExtrasExpanderContainerIngredientListLayout;
    private IProductExtrasExpanderContainer? _productExtrasExpanderContainerInitializer;

    // Item template for a single extra ingredient pill
    private DataTemplate CreateExtraIngredientItemTemplate()
    {
        return new DataTemplate(() =>
        {
            var button = new SelectablePillButton();

            // Selected state and the decrease trigger below use the same Quantity-versus-ZeroValue
            // test, so a pill shows as selected exactly when a tap will decrease its quantity.
            button.SetBinding(
                SelectablePillButton.IsSelectedProperty,
                new Binding("Quantity", BindingMode.OneWay, new IsNotEqualConverter(), GetResource("ZeroValue")));

            button.SetBinding(
                SelectablePillButton.CommandParameterProperty,
                new Binding(".", converter: new SelectIngredientToProductExtraIngredientTappedModel()));

            // Increase is the default command; the selected trigger overrides it. The source is
            // this container, not the item in the binding context.
            button.SetBinding(
                SelectablePillButton.CustomTapCommandProperty,
                new Binding("IncreaseIngredientQuantityCommand", source: this));

            button.SetBinding(SelectablePillButton.TextProperty, new Binding("Name"));

            var priceTrigger = new DataTrigger(typeof(SelectablePillButton))
            {
                Binding = new Binding("ExtraPrice", converter: new PriceIsNotNullAndGreaterThanZeroConverter()),
                Value = "True",
            };
            // Name and ExtraPrice fill the format's placeholders in that order; without a match
            // the text stays the plain Name binding.
            priceTrigger.Setters.Add(new Setter
            {
                Property = SelectablePillButton.TextProperty,
                Value = new MultiBinding
                {
                    StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText,
                    Bindings =
                    {
                        new Binding("Name"),
                        new Binding("ExtraPrice"),
                    },
                },
            });
            button.Triggers.Add(priceTrigger);

            var selectedTrigger = new DataTrigger(typeof(SelectablePillButton))
            {
                Binding = new Binding("Quantity", BindingMode.OneWay, new IsNotEqualConverter(), GetResource("ZeroValue")),
                Value = "True",
            };
            selectedTrigger.Setters.Add(new Setter
            {
                Property = SelectablePillButton.CustomTapCommandProperty,
                Value = new Binding("DecreaseIngredientQuantityCommand", source: this),
            });
            button.Triggers.Add(selectedTrigger);

            return button;
        });
    }

    private object? GetResource(string key)
    {
        // This view's own resources take precedence over application-wide ones with the same key.
        if (Resources.TryGetValue(key, out var value))
            return value;

        // Returns null when there is no current application or the key is absent, so the converter
        // parameter becomes null.
        return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
    }
}
