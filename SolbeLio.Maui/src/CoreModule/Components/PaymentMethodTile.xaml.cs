/*
 * Builds in code the layout for a credit card entry: a grid with two columns and three rows,
 * holding a card image, a title, an expiry date and an expired notice. Data bindings have no
 * source, so they resolve against the binding context the grid inherits, while styles and colors
 * are read once from Styles.PaymentMethodTile. IsExpired drives two things at once: it fades the
 * card image and shows the notice row.
 */
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Converters;
using ApiService.DTO.Enums;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class PaymentMethodTile : ContentView 
{
    /// <summary>
    /// Static, so each call returns a new, separate view tree; nothing is shared between tiles.
    /// </summary>
    private static View CreateCreditCardView()
    {
        var grid = new Grid
        {
            ColumnSpacing = 16,
            Margin = new Thickness(0, 16),
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto)
            },
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            }
        };

        var cardImage = new Image
        {
            WidthRequest = 30,
            HeightRequest = 25,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        // Spanning rows 0 and 1 puts the image beside both the title and the expiry date, leaving
        // row 2 for the expired notice.
        Grid.SetRowSpan(cardImage, 2);
        Grid.SetColumn(cardImage, 0);
        cardImage.SetBinding(Image.SourceProperty, new Binding("CardType", converter: new CreditCardTypeToImageConverter()));

        var expiredTrigger = new DataTrigger(typeof(Image))
        {
            Binding = new Binding("IsExpired"),
            Value = true
        };
        // When IsExpired is true, opacity drops to 0.25; the trigger restores the earlier value
        // once it turns false.
        expiredTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.25 });
        cardImage.Triggers.Add(expiredTrigger);
        grid.Children.Add(cardImage);

        var titleLabel = new StyledFormattableLabel
        {
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalTextAlignment = TextAlignment.Center
        };
        Grid.SetColumn(titleLabel, 1);
        // OneTime with an explicit source reads the style from Styles.PaymentMethodTile rather
        // than from the binding context, so later changes there do not reach the label.
        titleLabel.SetBinding(VisualElement.StyleProperty, new Binding("TextStyle", BindingMode.OneTime, source: Styles.PaymentMethodTile));
        titleLabel.SetBinding(Label.TextColorProperty, new Binding("TextColor", BindingMode.OneTime, source: Styles.PaymentMethodTile));

        // The title joins two bound spans with a literal space: the card type text from the
        // converter, then DisplayName formatted through CreditCardNumberDisplayStringFormat.
        var formattedText = new FormattedString();
        var cardTypeSpan = new Span();
        cardTypeSpan.SetBinding(Span.TextProperty, new Binding("CardType", converter: new CreditCardTypeToStringConverter()));
        formattedText.Spans.Add(cardTypeSpan);
        formattedText.Spans.Add(new Span { Text = " " });
        var cardNumberSpan = new Span();
        cardNumberSpan.SetBinding(Span.TextProperty, new Binding("DisplayName", stringFormat: TextResources.CreditCardNumberDisplayStringFormat));
        formattedText.Spans.Add(cardNumberSpan);
        titleLabel.FormattedText = formattedText;
        grid.Children.Add(titleLabel);

        var expiryLabel = new Label();
        Grid.SetRow(expiryLabel, 1);
        Grid.SetColumn(expiryLabel, 1);
        expiryLabel.SetBinding(VisualElement.StyleProperty, new Binding("ExpiryDateTextStyle", BindingMode.OneTime, source: Styles.PaymentMethodTile));
        expiryLabel.SetBinding(Label.TextColorProperty, new Binding("ExpiryDateTextColor", BindingMode.OneTime, source: Styles.PaymentMethodTile));
        expiryLabel.SetBinding(Label.TextProperty, new Binding("ExpiryDate", stringFormat: TextResources.PaymentMethodTileExpiryDateFormatText));
        grid.Children.Add(expiryLabel);

        var expiredLayout = new HorizontalStackLayout
        {
            Spacing = 4,
            Margin = new Thickness(0, 4, 0, 0)
        };
        Grid.SetRow(expiredLayout, 2);
        // Spanning both columns starts the notice at the left edge, under the card image.
        Grid.SetColumnSpan(expiredLayout, 2);
        // Hidden unless IsExpired is true, so the Auto-height third row collapses for cards that
        // are not expired.
        expiredLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsExpired"));

        expiredLayout.Children.Add(new Image
        {
            WidthRequest = 13,
            HeightRequest = 13,
            Source = SvgPaths.AlertIndicator
        });

        var expiredLabel = new Label();
        expiredLabel.SetBinding(VisualElement.StyleProperty, new Binding("ExpiredTextStyle", BindingMode.OneTime, source: Styles.PaymentMethodTile));
        expiredLabel.SetBinding(Label.TextColorProperty, new Binding("ExpiredTextColor", BindingMode.OneTime, source: Styles.PaymentMethodTile));
        // The text is fixed rather than bound; only its style and color come through bindings.
        expiredLabel.Text = TextResources.PaymentMethodTileExpiredCardText;
        expiredLayout.Children.Add(expiredLabel);

        grid.Children.Add(expiredLayout);

        return grid;
    }
}
