using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

/// <summary>
/// Represents a container for displaying product extras, including base ingredients and extra sections, with
/// interactive controls for each.
/// </summary>
/// <remarks>The ProductExtrasExpanderContainer is a custom content view designed to present a product's
/// configurable options in a user-friendly layout. It generates UI elements for each ingredient, allowing users to
/// adjust quantities and select options as needed.</remarks>
public partial class ProductExtrasExpanderContainer
{
    /// <summary>
    /// Creates the template for a single ingredient row: a selection marker and the ingredient name,
    /// extended with its price when one is set. Tapping the row adjusts the ingredient quantity.
    /// </summary>
    private DataTemplate CreateIngredientItemTemplate()
    {
        // The factory runs once for each row it creates, so every row gets its own gesture,
        // triggers and bindings.
        return new DataTemplate(() =>
        {
            // Looked up once per row. The result is null when the key is missing, and the Quantity
            // comparisons below then compare against null.
            object zeroValue = GetStaticResource("ZeroValue");

            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("IncreaseIngredientQuantityCommand", source: this));

            // The row's extra ingredient is handed to the command as its tapped model.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty,
                new Binding(".", converter: new SelectIngredientToProductExtraIngredientTappedModel()));

            var decreaseTrigger = new DataTrigger(typeof(HorizontalStackLayout))
            {
                Binding = new Binding("Quantity", BindingMode.OneWay, new IsNotEqualConverter(), zeroValue),
                Value = true,
                Setters =
                {
                    new Setter
                    {
                        TargetName = nameof(tapGesture),
                        Property = TapGestureRecognizer.CommandProperty,
                        Value = new Binding("DecreaseIngredientQuantityCommand", source: this)
                    }
                }
            };

            // Input-transparent so a tap on the marker falls through to the row's tap gesture
            // instead of being handled by the marker itself.
            var selectionMarker = new SolbeLio.Maui.CoreModule.Components.Buttons.RadioButton
            {
                InputTransparent = true
            };
            // The marker shows as selected whenever Quantity differs from the ZeroValue resource.
            selectionMarker.SetBinding(SolbeLio.Maui.CoreModule.Components.Buttons.RadioButton.IsSelectedProperty,
                new Binding("Quantity", BindingMode.OneWay, new IsNotEqualConverter(), zeroValue));

            var nameLabel = new Label
            {
                Style = SolbeLio.Maui.CoreModule.Toolbox.Styles.TinyLabel,
                VerticalOptions = LayoutOptions.Center,
                TextColor = SolbeLio.Maui.CoreModule.Toolbox.Colors.TextPrimary
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));

            // When Price is set, the plain name text is replaced by name plus price, e.g. Name
            // "Cheese" and Price 1.5 give "Cheese + $1.50". When Price is null, the binding below
            // keeps showing just the name.
            var priceTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("Price", converter: new IsNotNullConverter()),
                Value = true,
                Setters =
                {
                    new Setter
                    {
                        Property = Label.TextProperty,
                        Value = new MultiBinding
                        {
                            StringFormat = "{0} + ${1:0.00}",
                            Bindings =
                            {
                                new Binding("Name"),
                                new Binding("Price")
                            }
                        }
                    }
                }
            };
            nameLabel.Triggers.Add(priceTrigger);

            var ingredientRow = new HorizontalStackLayout
            {
                Spacing = 11,
                Margin = new Thickness(0, 0, 8, 8)
            };
            // The gesture sits on the whole row, so tapping anywhere on the marker or the name
            // fires it.
            ingredientRow.GestureRecognizers.Add(tapGesture);
            // The row's own name scope lets the decrease trigger find the gesture by name.
            INameScope nameScope = new NameScope();
            nameScope.RegisterName(nameof(tapGesture), tapGesture);
            NameScope.SetNameScope(ingredientRow, nameScope);
            ingredientRow.Triggers.Add(decreaseTrigger);
            ingredientRow.Children.Add(selectionMarker);
            ingredientRow.Children.Add(nameLabel);

            return ingredientRow;
        });
    }

    /// <summary>
    /// Resources on this view are checked first so they override application-level entries of the
    /// same key. Returns null when neither level defines the key.
    /// </summary>
    private object GetStaticResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }

        return null;
    }
}
