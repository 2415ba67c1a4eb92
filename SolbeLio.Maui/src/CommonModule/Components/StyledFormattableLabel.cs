namespace SolbeLio.Maui.CommonModule.Components;

/// <summary>
/// A label whose FormattedText spans take the label's own look (font family, size, attributes and
/// text colour, as its Style and properties set them) wherever a span sets none of its own.
/// </summary>
public class StyledFormattableLabel : Label
{
    protected override void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == FormattedTextProperty.PropertyName
            || propertyName == StyleProperty.PropertyName
            || propertyName == FontFamilyProperty.PropertyName
            || propertyName == FontSizeProperty.PropertyName
            || propertyName == FontAttributesProperty.PropertyName
            || propertyName == TextColorProperty.PropertyName)
        {
            ApplyStyleToSpans();
        }
    }

    private void ApplyStyleToSpans()
    {
        if (FormattedText is null)
        {
            return;
        }

        foreach (var span in FormattedText.Spans)
        {
            if (!span.IsSet(Span.FontFamilyProperty))
            {
                span.FontFamily = FontFamily;
            }

            if (!span.IsSet(Span.FontSizeProperty))
            {
                span.FontSize = FontSize;
            }

            if (!span.IsSet(Span.FontAttributesProperty))
            {
                span.FontAttributes = FontAttributes;
            }

            if (!span.IsSet(Span.TextColorProperty) && TextColor is not null)
            {
                span.TextColor = TextColor;
            }
        }
    }
}
