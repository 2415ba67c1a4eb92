/*
 * Builds the pill button that shows one ingredient, bound to the ingredient item set as its
 * binding context. Visibility, selection and label come from the item's availability, quantity,
 * name and price, while the tap commands and product section come from
 * ProductIngredientExpanderContainerHost. Two data triggers override the plain bindings: a
 * positive price switches the label to a name-with-price format, and a non-zero quantity swaps the
 * increase command for the decrease command. The command parameter joins the item and the host's
 * section into one value through a converter.
 */
using ApiService.DTO.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        /// <summary>
        /// Each call creates a new button with its own bindings, so the bindings resolve against
        /// whatever binding context that button instance receives.
        /// </summary>
        private object LoadPillDataTemplate()
        {
            var selectablePillButton = new SelectablePillButton();

            // The pill is hidden only when AvailabilityState equals Unavailable; every other state
            // leaves it visible.
            selectablePillButton.SetBinding(VisualElement.IsVisibleProperty, new Binding
            {
                Converter = new NotEqualConverter(),
                ConverterParameter = ProductExclusionState.Unavailable,
                Path = nameof(SolbeLioProductIngredient.AvailabilityState),
            });

            // OneWay keeps a change to the button's selection from writing back to Quantity; the
            // pill shows as selected whenever Quantity differs from the ZeroValue resource.
            selectablePillButton.SetBinding(SelectablePillButton.IsSelectedProperty, new Binding
            {
                Converter = new NotEqualConverter(),
                ConverterParameter = Application.Current.Resources["ZeroValue"],
                Mode = BindingMode.OneWay,
                Path = nameof(SolbeLioProductIngredient.Quantity),
            });

            // Source is set explicitly because the command lives on the host, not on the
            // ingredient item; this increase command is the default tap action until the quantity
            // trigger below replaces it.
            selectablePillButton.SetBinding(SelectablePillButton.CustomTapCommandProperty, new Binding
            {
                Path = "IncreaseIngredientQuantityCommand",
                Source = ProductIngredientExpanderContainerHost
            });

            selectablePillButton.SetBinding(SelectablePillButton.TextProperty, new Binding
            {
                Path = nameof(SolbeLioProductIngredient.Name),
            });

            // When the converter reports a price that is present and above zero, this trigger
            // replaces the plain name binding with the formatted text.
            selectablePillButton.Triggers.Add(new DataTrigger(typeof(SelectablePillButton))
            {
                Binding = new Binding
                {
                    Converter = new PriceIsNotNullAndGreaterThanZeroConverter(),
                    Path = "Price",
                },
                Value = "True",
                Setters =
                {
                    new Setter
                    {
                        // The format string receives Name as its first argument and Price as its
                        // second.
                        Property = SelectablePillButton.TextProperty,
                        Value = new MultiBinding
                        {
                            StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText,
                            Bindings =
                            {
                                new Binding
                                {
                                    Path = "Name",
                                },
                                new Binding
                                {
                                    Path = "Price",
                                }
                            }
                        },
                    }
                }
            });

            // With a non-zero quantity a tap decreases it; once Quantity returns to zero the
            // trigger stops applying and the increase command from above is used again, so
            // repeated taps alternate between adding and removing.
            selectablePillButton.Triggers.Add(new DataTrigger(typeof(SelectablePillButton))
            {
                Binding = new Binding
                {
                    Converter = new NotEqualConverter(),
                    ConverterParameter = Application.Current.Resources["ZeroValue"],
                    Mode = BindingMode.OneWay,
                    Path = "Quantity",
                },
                Value = "True",
                Setters =
                {
                    new Setter
                    {
                        Property = SelectablePillButton.CustomTapCommandProperty,
                        Value = new Binding
                        {
                            Path = "DecreaseIngredientQuantityCommand",
                            Source = ProductIngredientExpanderContainerHost
                        },
                    }
                },
            });

            // Path "." passes the whole ingredient item, which the converter combines with the
            // host's ProductSection into the value handed to whichever tap command is active.
            selectablePillButton.SetBinding(SelectablePillButton.CommandParameterProperty, new MultiBinding
            {
                Converter = new SelectIngredientToProductIngredientTappedModel(),
                Bindings =
                {
                    new Binding
                    {
                        Path = ".",
                    },
                    new Binding
                    {
                        Path = "ProductSection",
                        Source = ProductIngredientExpanderContainerHost
                    }
                }
            });

            return selectablePillButton;
        }
    }
}
