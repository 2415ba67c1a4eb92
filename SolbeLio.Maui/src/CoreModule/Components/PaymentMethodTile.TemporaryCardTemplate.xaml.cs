/*
 * Builds the tile's layout for a temporary credit card: a grid with a card-type image in column 0
 * and a label in column 1 that joins the card-type name and the formatted display name. Path-only
 * bindings resolve against the inherited binding context, and FindStaticStyle supplies the grid
 * style.
 */
namespace SolbeLio.Maui.CoreModule.Components;

using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.CoreModule.Resources;

public partial class PaymentMethodTile : ContentView
{
    private View CreateTemporaryCreditCardView()
    {
        var grid = new Grid
        {
            Style = FindStaticStyle("PaymentMethodGridStyle")
        };

        var image = new Image
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(image, 0);
        image.SetBinding(Image.SourceProperty, new Binding(nameof(SolbeLioTemporaryCreditCard.CardType), converter: new CreditCardTypeToImageConverter()));
        grid.Children.Add(image);

        var label = new Label();
        Grid.SetColumn(label, 1);
        // Style and text color come from the shared Styles.PaymentMethodTile object, not from the
        // binding context.
        label.SetBinding(VisualElement.StyleProperty, new Binding("TextStyle", source: Styles.PaymentMethodTile));
        label.HorizontalOptions = LayoutOptions.Start;
        label.VerticalOptions = LayoutOptions.Center;
        label.SetBinding(Label.TextColorProperty, new Binding("TextColor", source: Styles.PaymentMethodTile));

        var formattedText = new FormattedString();

        var cardTypeSpan = new Span();
        cardTypeSpan.SetBinding(Span.TextProperty, new Binding(nameof(SolbeLioTemporaryCreditCard.CardType), converter: new CreditCardTypeToStringConverter()));
        formattedText.Spans.Add(cardTypeSpan);

        // A literal separator keeps the type name and the number apart.
        formattedText.Spans.Add(new Span { Text = " " });

        var numberSpan = new Span();
        numberSpan.SetBinding(Span.TextProperty, new Binding(nameof(SolbeLioTemporaryCreditCard.DisplayName), stringFormat: TextResources.CreditCardNumberDisplayStringFormat));
        formattedText.Spans.Add(numberSpan);

        label.FormattedText = formattedText;
        grid.Children.Add(label);

        return grid;
    }

    private Style? FindStaticStyle(string key)
    {
        // The tile's own resources win, and a non-Style value under the key throws on the cast.
        if (Resources.TryGetValue(key, out var value))
            return (Style)value;

        // Falls back to application resources; with no current application the comparison is false
        // and null is returned.
        return Application.Current?.Resources.TryGetValue(key, out value) == true ? (Style)value : null;
    }
}
