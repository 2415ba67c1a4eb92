/*
 * Builds the view for a bank-transfer payment tile: a grid with an icon in column 0 and a caption
 * in column 1. The grid's style comes from a keyed lookup that searches parentValues in order and
 * then the application's resources, while the caption's style and colour are bound to
 * Styles.PaymentMethodTile.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.CoreModule.Components
{
    public partial class PaymentMethodTile : ContentView
    {
        private sealed partial class BankTransferTemplateLoader
        {
            internal object LoadDataTemplate()
            {
                var grid = new Grid();
                // If no resource has this key, the lookup returns null and the cast leaves the
                // grid unstyled rather than throwing.
                grid.Style = (Style)FindStaticResource("PaymentMethodGridStyle");

                var icon = new Image
                {
                    WidthRequest = 24d,
                    HeightRequest = 22d,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit
                };
                Grid.SetColumn(icon, 0);
                icon.Source = PngPaths.BankTransfer;
                grid.Children.Add(icon);

                var label = new Label();
                Grid.SetColumn(label, 1);
                // The explicit source makes these bindings independent of the tile's
                // BindingContext.
                label.SetBinding(VisualElement.StyleProperty, new Binding("TextStyle", source: Styles.PaymentMethodTile));
                label.HorizontalOptions = LayoutOptions.Start;
                label.VerticalOptions = LayoutOptions.Center;
                label.SetBinding(Label.TextColorProperty, new Binding("TextColor", source: Styles.PaymentMethodTile));
                label.Text = TextResources.BankTransferText;
                grid.Children.Add(label);

                return grid;
            }

            private object FindStaticResource(string key)
            {
                // The first entry holding the key wins, so earlier entries in parentValues shadow
                // later ones and the application dictionary.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var elementValue))
                        return elementValue;
                    if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out var dictionaryValue))
                        return dictionaryValue;
                }

                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;

                // Null tells the caller the key was found nowhere.
                return null;
            }
        }
    }
}
