/*
 * Builds in code the row template for a radio-style ingredient choice, where each row is a
 * horizontal stack holding a radio button and a label, bound to a SolbeLioProductIngredient.
 * Tapping a row runs the host's increase command, or the decrease command once the quantity
 * differs from the zero value. Either command gets a parameter converted from the ingredient and
 * the host's ProductSection. Rows show the name, or name and price when a price exists, and stay
 * hidden unless the availability state is the enum default.
 */
using ApiService.DTO.Enums;
using System;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Xamarin.Forms.CoreModule.Components;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using RadioButton = SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons.RadioButton;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        /// <summary>
        /// The factory calls ChildViews once per generated item, so each row gets its own gesture,
        /// triggers and name scope.
        /// </summary>
        private DataTemplate IngredientTemplate()
        {
            return new DataTemplate(() => ChildViews());
        }

        /// <summary>
        /// Checks this view's resources first, then the application's, and returns null when
        /// neither has the key or there is no current application. The value found is the converter
        /// parameter that Quantity is compared against.
        /// </summary>
        private object ZeroValue()
        {
            if (Resources.TryGetValue("ZeroValue", out var value))
                return value;

            return Application.Current != null && Application.Current.Resources.TryGetValue("ZeroValue", out value) ? value : null;
        }

        private StackLayout ChildViews()
        {
            var tapGesture = new TapGestureRecognizer();
            // This increase command is the row's default, and the Quantity trigger below swaps it
            // out.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("IncreaseIngredientQuantityCommand", source: ProductIngredientExpanderContainerHost));
            // Pairs the row's own ingredient, through the "." binding, with the host's
            // ProductSection so the converter can build one tapped-model parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new MultiBinding()
            {
                Converter = new SelectIngredientToProductIngredientTappedModel(),

                Bindings =
                {
                    new Binding("."),
                    new Binding("ProductSection", source: ProductIngredientExpanderContainerHost),
                }
            });

            // InputTransparent keeps the button from handling taps itself, so taps reach the row's
            // gesture.
            var radioButton = new RadioButton()
            {
                InputTransparent = true
            };
            // One-way, so selection follows only the data: the button shows as selected whenever
            // Quantity is not equal to the zero value.
            radioButton.SetBinding(RadioButton.IsSelectedProperty,
                new Binding(nameof(SolbeLioProductIngredient.Quantity), BindingMode.OneWay, new NotEqualConverter(), ZeroValue()));

            var label = new Label()
            {
                Style = Styles.TinyLabel,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Colors.TextPrimary,

                Triggers =
                {
                    new DataTrigger(typeof(Label))
                    {
                        // While Price is not null or empty, this trigger replaces the plain name.
                        // For example, name "Cheese" with a numeric price of 1.5 gives "Cheese +
                        // $1.50".
                        Binding = new Binding(nameof(SolbeLioProductIngredient.Price), BindingMode.Default, new IsNotNullOrEmptyConverter()),
                        Value = true,

                        Setters =
                        {
                            new Setter() { Property = Label.TextProperty,
                                           Value =  new MultiBinding()
                                                    {
                                                        StringFormat = "{0} + ${1:0.00}",

                                                        Bindings =
                                                        {
                                                            new Binding(nameof(SolbeLioProductIngredient.Name)),
                                                            new Binding(nameof(SolbeLioProductIngredient.Price)),
                                                        }
                                                    }

                            },
                        }
                    }
                }
            };
            // The base text, used whenever the price trigger is inactive.
            label.SetBinding(Label.TextProperty, nameof(SolbeLioProductIngredient.Name));

            var stackLayout = new StackLayout
            {
                Spacing = 11,
                Margin = new Thickness(0, 0, 8, 8),
                Orientation = StackOrientation.Horizontal,

                GestureRecognizers =
                {
                    tapGesture
                },

                Triggers =
                {
                    new DataTrigger(typeof(StackLayout))
                    {
                        // This uses the same test as the radio button, so a selected row's tap
                        // decreases the quantity. When the trigger turns off, the increase binding
                        // returns.
                        Binding = new Binding(nameof(SolbeLioProductIngredient.Quantity), BindingMode.OneWay, new NotEqualConverter(), ZeroValue()),
                        Value = true,

                        Setters =
                        {
                            new Setter() { TargetName = "RowTapGesture", Property = TapGestureRecognizer.CommandProperty,
                                           Value = new Binding("DecreaseIngredientQuantityCommand", source: ProductIngredientExpanderContainerHost)
                            },
                        }
                    }
                },

                Children =
                {
                    radioButton,
                    label
                }
            };
            // The setter above reaches the row's tap gesture by name through the row's own scope.
            NameScope.SetNameScope(stackLayout, new NameScope());
            // Each row has a separate scope, so the same name can be registered in every row
            // without clashing.
            NameScope.GetNameScope(stackLayout).RegisterName("RowTapGesture", tapGesture);
            // Rows appear only while AvailabilityState equals default(ProductExclusionState). Any
            // other state hides the row.
            stackLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(SolbeLioProductIngredient.AvailabilityState), BindingMode.Default, new EqualConverter(), default(ProductExclusionState)));

            return stackLayout;
        }
    }
}
