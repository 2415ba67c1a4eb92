/*
 * Builds the view for one product in a radio-style product list. The product item is the view's
 * data context: tapping the row sends it to the host's selection command, the radio button shows
 * whether its quantity differs from zero, and the label shows either the name alone or the name
 * with its price.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.OrderingModule.Converters;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RadioButton = SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons.RadioButton;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContainer : ContentView
    {
        internal object LoadDataTemplate()
        {
            // The command comes from ContainerHost, not from the row's context, while the "."
            // binding passes the whole product item as the parameter.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ProductSelectedCommand", source: ContainerHost));
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var productHost = new StackLayout
            {
                Spacing = 11,
                Margin = new Thickness(0, 0, 8, 8),
                Orientation = StackOrientation.Horizontal,
                GestureRecognizers =
                {
                    tapGestureRecognizer
                }
            };

            // Input transparency lets taps fall through to the row's gesture recognizer, so
            // selection goes through the command instead of toggling the button directly.
            var radioButton = new RadioButton
            {
                InputTransparent = true
            };
            // The button is selected whenever Quantity differs from the shared ZeroValue resource;
            // the binding is one-way, so the button never writes back.
            radioButton.SetBinding(RadioButton.IsSelectedProperty, new Binding(nameof(SolbeLioMenuFlowProduct.Quantity),
                BindingMode.OneWay,
                new NotEqualConverter(),
                Application.Current.Resources["ZeroValue"]));
            productHost.Children.Add(radioButton);

            var nameLabel = new Label
            {
                Style = Styles.SecondarySmallBody,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Colors.TextDark,
                Triggers =
                {
                    new DataTrigger(typeof(Label))
                    {
                        // While the converter reports a price above zero, the setter replaces the
                        // plain name with the formatted name-and-price text.
                        Binding = new Binding(nameof(SolbeLioMenuFlowProduct.UnitDisplayPrice),
                        converter: (IValueConverter)Application.Current.Resources["DecimalGreaterThanZeroConverter"]),
                        Value = true.ToString(),
                        Setters =
                        {
                            new Setter { Property = Label.TextProperty, Value = new MultiBinding{ StringFormat = TextResources.MenuFlowPageContainerNameWithPriceText, Bindings = { new Binding(nameof(SolbeLioMenuFlowProduct.Name)), new Binding(nameof(SolbeLioMenuFlowProduct.UnitDisplayPrice))} } },
                        }
                    }
                }
            };
            // This is the base text used whenever the trigger is inactive; for example, a price of
            // 0 shows just the name.
            nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(SolbeLioMenuFlowProduct.Name)));
            productHost.Children.Add(nameLabel);

            return productHost;
        }
    }
}
