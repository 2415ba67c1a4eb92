/*
 * Builds the data template for a digital-wallet payment tile: a grid with a platform-chosen logo
 * in column 0 and a caption in column 1. The caption's style and text color are bound to the
 * shared Styles.PaymentMethodTile object. Resource lookup checks the view's own dictionary before
 * the application's.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.CoreModule.Components
{
    public partial class PaymentMethodTile : ContentView
    {
        private DataTemplate CreateDigitalWalletTemplate()
        {
            // The factory runs each time the template is instantiated, so every tile gets its own
            // grid, image and label.
            return new DataTemplate(() =>
            {
                // A missing key leaves the grid unstyled, while a found value that is not a Style
                // throws on the cast.
                var grid = new Grid
                {
                    Style = (Style?)FindResource("PaymentMethodGridStyle")
                };

                var logo = new Image
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                logo.Source = OnPlatformValue(PngPaths.ApplePay, PngPaths.GooglePay);
                Grid.SetColumn(logo, 0);
                grid.Children.Add(logo);

                var caption = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Text = OnPlatformValue(TextResources.ApplePayText, TextResources.GooglePayText)
                };
                Grid.SetColumn(caption, 1);
                // Bindings are used instead of fixed values, so the caption follows the shared
                // style object's TextStyle and TextColor.
                caption.SetBinding(VisualElement.StyleProperty, new Binding("TextStyle", source: Styles.PaymentMethodTile));
                caption.SetBinding(Label.TextColorProperty, new Binding("TextColor", source: Styles.PaymentMethodTile));
                grid.Children.Add(caption);

                return grid;
            });
        }

        private object? FindResource(string key)
        {
            // Because the view is checked first, its resources override application-wide ones with
            // the same key.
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

        private static string? OnPlatformValue(string iOS, string android)
        {
            // On any platform other than iOS or Android, such as Windows, the default branch
            // returns null for both the logo source and the caption text.
            switch (DeviceInfo.Platform)
            {
                case var platform when platform == DevicePlatform.iOS:
                    return iOS;
                case var platform when platform == DevicePlatform.Android:
                    return android;
                default:
                    return null;
            }
        }
    }
}
