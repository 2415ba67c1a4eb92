/*
 * Builds the item template that turns each ingredient into a selectable pill button. A pill is
 * shown only while its ingredient's AvailabilityState equals Available, and it is marked selected
 * while its Quantity differs from the "ZeroValue" application resource. It shows the name, or a
 * name-and-price format when the price converter's result matches its trigger value. A tap runs
 * the host's increase command until the quantity is nonzero, when a trigger swaps in the decrease
 * command. The command parameter joins the ingredient with the host's ProductSection, and the
 * "ZeroValue" resource must exist.
 */
using System;
using ApiService.DTO.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        /// <summary>
        /// Builds the item template for one ingredient pill; each item is bound to a
        /// SolbeLioProductIngredient.
        /// </summary>
        private DataTemplate LoadDataTemplate()
        {
            // The factory runs once for each pill created, so every pill gets its own bindings,
            // triggers and converter instances. ProductIngredientExpanderContainerHost and the
            // "ZeroValue" resource are read at that moment, not when LoadDataTemplate is called.
            var ingredientSelectionTemplate = new DataTemplate(() =>
            {
                var selectableButton = new SelectablePillButton
                {
                    Margin = new Thickness(4, 6, 4, 7)
                };

                #region AvailableStatus

                // The getter returns the value paired with true to mark it as resolved. The
                // handler entry listens for AvailabilityState changes on the item, so visibility
                // updates when the state changes. EqualConverter yields true only for Available;
                // any other state hides the pill.
                selectableButton.SetBinding(
                    VisualElement.IsVisibleProperty,
                    new TypedBinding<SolbeLioProductIngredient,
                        ProductExclusionState>(
                        getter: productIngredient => (productIngredient.AvailabilityState, true),
                        setter: null,
                        handlers: new Tuple<Func<SolbeLioProductIngredient, object>, string>[]
                        {
                            new(
                                member => member,
                                nameof(SolbeLioProductIngredient.AvailabilityState))
                        }
                    )
                    {
                        Converter = new EqualConverter(),
                        ConverterParameter = ProductExclusionState.Available
                    }
                );

                #endregion

                #region IsSelected

                // The pill is selected whenever Quantity differs from the zero resource: for
                // example, Quantity 2 is selected and Quantity 0 is not. One-way mode keeps the
                // pill's own selection changes from being written back into Quantity.
                selectableButton.SetBinding(
                    SelectablePillButton.IsSelectedProperty,
                    new TypedBinding<SolbeLioProductIngredient,
                        int>(
                        getter: productIngredient => (productIngredient.Quantity, true),
                        setter: null,
                        handlers: new Tuple<Func<SolbeLioProductIngredient, object>, string>[]
                        {
                            new(
                                member => member,
                                nameof(SolbeLioProductIngredient.Quantity))
                        }
                    )
                    {
                        Converter = new NotEqualConverter(),
                        ConverterParameter = Application.Current.Resources["ZeroValue"],
                        Mode = BindingMode.OneWay
                    }
                );

                #endregion

                // This is the default tap command. The quantity trigger below replaces it while
                // the pill is selected.
                selectableButton.SetBinding(
                    SelectablePillButton.CustomTapCommandProperty,
                    new Binding("IncreaseIngredientQuantityCommand",
                        source: ProductIngredientExpanderContainerHost)
                );

                // This plain name text is what shows unless the price trigger applies, in which
                // case the trigger's setter overrides it.
                selectableButton.SetBinding(
                    SelectablePillButton.TextProperty,
                    new TypedBinding<SolbeLioProductIngredient, string>(
                        getter: productIngredient => (productIngredient.Name, true),
                        setter: null,
                        handlers: new Tuple<Func<SolbeLioProductIngredient, object>,
                                string>[]
                            {
                                new(
                                    member => member,
                                    nameof(SolbeLioProductIngredient.Name))
                            }
                    )
                );

                #region PriceIsNotNullConverter

                var triggerSelectedPrice = new DataTrigger(typeof(SelectablePillButton))
                {
                    Binding = new Binding("Price", converter: new PriceIsNotNullAndGreaterThanZeroConverter()),
                    Value = "True"
                };

                // Name is passed as the first format argument and Price as the second, so the
                // resource string decides how they are laid out.
                triggerSelectedPrice.Setters.Add(new Setter()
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

                #endregion

                #region VisibilityConverter

                // This uses the same nonzero test as IsSelected, so a selected pill decreases on
                // tap. For example, at Quantity 1 a tap runs the decrease command, and at Quantity
                // 0 the increase binding set earlier applies again.
                var triggerSelectedMoreOptions = new DataTrigger(typeof(SelectablePillButton))
                {
                    Binding = new Binding("Quantity", converter: new NotEqualConverter(),
                        converterParameter: Application.Current.Resources["ZeroValue"], mode: BindingMode.OneWay),
                    Value = "True",
                };

                triggerSelectedMoreOptions.Setters.Add(new Setter()
                {
                    Property = SelectablePillButton.CustomTapCommandProperty,
                    Value = new Binding("DecreaseIngredientQuantityCommand",
                        source: ProductIngredientExpanderContainerHost)
                });

                #endregion

                selectableButton.Triggers.Add(triggerSelectedPrice);
                selectableButton.Triggers.Add(triggerSelectedMoreOptions);

                // The "." binding passes the ingredient item itself. The converter combines it
                // with the host's ProductSection, so whichever command the tap runs receives both
                // values.
                selectableButton.SetBinding(SelectablePillButton.CommandParameterProperty, new MultiBinding
                {
                    Converter = new SelectIngredientToProductIngredientTappedModel(),
                    Bindings =
                    {
                        new Binding("."),
                        new Binding("ProductSection", source: ProductIngredientExpanderContainerHost)
                    },
                });

                return selectableButton;
            });

            return ingredientSelectionTemplate;
        }
    }
}
