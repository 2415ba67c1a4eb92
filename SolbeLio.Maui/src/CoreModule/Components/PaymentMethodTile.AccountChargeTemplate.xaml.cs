/*
 * Builds the template for the account-charge payment tile: a grid holding a fixed icon in column 0
 * and a label in column 1. The label's style and text color are bound to a shared tile styles
 * object, and FindStyle looks up the grid style.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using TileStyles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.CoreModule.Components
{
    public partial class PaymentMethodTile : ContentView
    {
        private DataTemplate CreateAccountChargeTemplate()
        {
            // The factory runs once per template instantiation, so each item gets its own grid,
            // image and label.
            return new DataTemplate(() =>
            {
                // If FindStyle returns null, the grid keeps its default style.
                var grid = new Grid
                {
                    Style = FindStyle("PaymentMethodGridStyle")
                };

                var icon = new Image
                {
                    WidthRequest = 23,
                    HeightRequest = 23,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Source = PngPaths.AccountChargeIcon
                };
                Grid.SetColumn(icon, 0);
                grid.Children.Add(icon);

                var label = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Text = TextResources.AccountChargeText
                };
                Grid.SetColumn(label, 1);
                // An explicit source means these bindings ignore the item's BindingContext.
                label.SetBinding(VisualElement.StyleProperty, new Binding("TextStyle", source: TileStyles.PaymentMethodTile));
                label.SetBinding(Label.TextColorProperty, new Binding("TextColor", source: TileStyles.PaymentMethodTile));
                grid.Children.Add(label);

                return grid;
            });
        }

        private Style? FindStyle(string key)
        {
            // Checks this view's resources first, so a local key shadows the application-level
            // one.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;

            // Application.Current can be null, which falls through to returning null.
            var applicationResources = Application.Current?.Resources;
            if (applicationResources != null && applicationResources.TryGetValue(key, out value))
                return value as Style;

            return null;
        }
    }
}
