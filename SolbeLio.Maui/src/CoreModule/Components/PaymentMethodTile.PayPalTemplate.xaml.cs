/*
 * Builds in code the PayPal version of a payment method tile: a grid with a logo image in column 0
 * and a label in column 1. The grid style is found by key, first through the parent elements and
 * then the application resources. The label takes its style and color by binding to a shared tile
 * style object.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components
{
    public partial class PaymentMethodTile : ContentView
    {
        private sealed partial class PayPalTemplateLoader
        {
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                var grid = new Grid();
                // If the key is in no parent and not in the application resources,
                // FindStaticResource throws KeyNotFoundException, so building the template fails.
                grid.Style = (Style)FindStaticResource("PaymentMethodGridStyle");

                var image = new Image();
                Grid.SetColumn(image, 0);
                image.WidthRequest = 32d;
                image.HeightRequest = 8d;
                image.HorizontalOptions = LayoutOptions.Center;
                image.VerticalOptions = LayoutOptions.Center;
                image.Aspect = Aspect.AspectFit;
                image.Source = PngPaths.PayPal;
                grid.Children.Add(image);

                var label = new Label();
                Grid.SetColumn(label, 1);
                // The source is the shared tile style object, not the BindingContext, so TextStyle
                // and TextColor are read from it.
                label.SetBinding(VisualElement.StyleProperty, new Binding("TextStyle", source: Toolbox.Styles.PaymentMethodTile));
                label.HorizontalOptions = LayoutOptions.Start;
                label.VerticalOptions = LayoutOptions.Center;
                label.SetBinding(Label.TextColorProperty, new Binding("TextColor", source: Toolbox.Styles.PaymentMethodTile));
                label.Text = TextResources.PayPalText;
                grid.Children.Add(label);

                return grid;
            }

            /// <summary>
            /// The first VisualElement in parentValues, in array order, whose Resources hold the
            /// key wins. Other entries, or a null array, are skipped, and then application
            /// resources are tried.
            /// </summary>
            private object FindStaticResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element
                            && element.Resources != null
                            && element.Resources.TryGetValue(key, out var value))
                        {
                            return value;
                        }
                    }
                }

                if (Application.Current?.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out var applicationValue))
                {
                    return applicationValue;
                }

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }

        private sealed partial class BankTransferTemplateLoader
        {
            internal object[] parentValues;
            internal PaymentMethodTile root;
            public BankTransferTemplateLoader()
            {
            }
        }
    }
}
