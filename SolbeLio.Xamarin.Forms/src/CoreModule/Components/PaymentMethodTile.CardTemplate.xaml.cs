/*
 * Builds the visual layout for a credit-card payment-method tile: a grid whose first column holds
 * a card-type image and whose second holds a label joining the card type name and the formatted
 * display name. Bindings inside the template read from whatever binding context the template is
 * applied to, except the label's style and color, which come from a shared style object. FindStyle
 * supplies the grid's style by searching parent resources before application resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
namespace SolbeLio.Xamarin.Forms.CoreModule.Components
{
    [QueryProperty(nameof(CreditCard), nameof(CreditCard))]
    public partial class PaymentMethodTile : ContentView
    {
        /// <summary>
        /// Defaults to null and flows one way from source to tile, so nothing inside the tile
        /// writes back to the bound card.
        /// </summary>
        public static readonly BindableProperty CreditCardProperty = 
            BindableProperty.Create(nameof(CreditCard), 
                typeof(SolbeLioCreditCard), 
                typeof(PaymentMethodTile), 
                default(SolbeLioCreditCard), 
                defaultBindingMode: BindingMode.OneWay);

        private sealed partial class CardTemplate
        {
            internal object LoadDataTemplate()
            {
                // If FindStyle finds nothing, Style is null and the grid keeps its default
                // appearance.
                var grid = new Grid
                {
                    Style = FindStyle("PaymentMethodGridStyle")
                };

                var cardImage = new Image
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(cardImage, 0);
                cardImage.SetBinding(Image.SourceProperty,
                    new Binding(nameof(SolbeLioCreditCard.CardType), converter: new CreditCardTypeToImageConverter()));

                // Fades the card image to a quarter of its opacity while the bound IsExpired value
                // matches "True"; once it stops matching, the setter is undone and the earlier
                // opacity returns.
                var expiredTrigger = new DataTrigger(typeof(Image))
                {
                    Binding = new Binding("IsExpired"),
                    Value = "True"
                };
                expiredTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.OpacityProperty,
                    Value = 0.25
                });
                cardImage.Triggers.Add(expiredTrigger);
                grid.Children.Add(cardImage);

                var cardLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(cardLabel, 1);
                // Style and text color bind to Toolbox.Styles.PaymentMethodTile rather than to the
                // card, so they follow that shared object regardless of the binding context.
                cardLabel.SetBinding(VisualElement.StyleProperty,
                    new Binding("TextStyle", source: Toolbox.Styles.PaymentMethodTile));
                cardLabel.SetBinding(Label.TextColorProperty,
                    new Binding("TextColor", source: Toolbox.Styles.PaymentMethodTile));

                var cardTypeSpan = new Span();
                cardTypeSpan.SetBinding(Span.TextProperty,
                    new Binding(nameof(SolbeLioCreditCard.CardType), converter: new CreditCardTypeToStringConverter()));

                var separatorSpan = new Span { Text = " " };

                var displayNameSpan = new Span();
                displayNameSpan.SetBinding(Span.TextProperty,
                    new Binding(nameof(SolbeLioCreditCard.DisplayName), stringFormat: TextResources.CreditCardNumberDisplayStringFormat));

                // Span order fixes the rendered text: type name, one space, then the display name
                // passed through the resource format string.
                var formattedText = new FormattedString();
                formattedText.Spans.Add(cardTypeSpan);
                formattedText.Spans.Add(separatorSpan);
                formattedText.Spans.Add(displayNameSpan);
                cardLabel.FormattedText = formattedText;
                grid.Children.Add(cardLabel);

                return grid;
            }

            /// <summary>
            /// Takes the first match in the order of parentValues; a key that exists but holds a
            /// non-Style value returns null at once instead of continuing the search. Only when no
            /// parent has the key are application resources checked, and null is returned if
            /// neither has it.
            /// </summary>
            private Style FindStyle(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null
                            && element.Resources.TryGetValue(key, out var value))
                        {
                            return value as Style;
                        }
                    }
                }

                if (Application.Current != null && Application.Current.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue as Style;
                }

                return null;
            }
        }
    }
}
