/*
 * Nested records in the partial Styles record bundle Style, Color, Brush and Shadow values for
 * four UI pieces: a popular-dish banner, payment method tiles, a payment methods view and
 * opening-hours tiles.
 */
namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// Each text element pairs a Style with a Color so it can be themed on its own; GradientBrush
    /// is the only non-text member.
    /// </summary>
    public record PopularDishBannerComponentStyle(
        Style CaptionTextStyle,
        Color CaptionTextColor,
        Style ActiveIndicatorTextStyle,
        Color ActiveIndicatorTextColor,
        Style InactiveIndicatorTextStyle,
        Color InactiveIndicatorTextColor,
        Style HeaderTextStyle,
        Color HeaderTextColor,
        Style SubheaderTextStyle,
        Color SubheaderTextColor,
        Brush GradientBrush,
        Style AllCategoriesNameTextStyle,
        Color AllCategoriesNameTextColor,
        Style ProductNameTextStyle,
        Color ProductNameTextColor,
        Style ProductDescriptionTextStyle,
        Color ProductDescriptionTextColor,
        Style HeaderExtraTextStyle,
        Color HeaderExtraTextColor);

    /// <summary>
    /// Expired text, border and background values sit beside the normal ones, and expiry date text
    /// has its own pair.
    /// </summary>
    public record PaymentMethodTileStyle(Style TextStyle, Color TextColor, Color BorderColor, Color BackgroundColor, Shadow Shadow,
        Style ExpiryDateTextStyle, Color ExpiryDateTextColor,
        Style ExpiredTextStyle, Color ExpiredTextColor, Color ExpiredBorderColor, Color ExpiredBackgroundColor);

    public record PaymentMethodsStyle(Style TextStyle, Color TextColor);

    /// <summary>
    /// Selected text has its own Style but no separate Color member.
    /// </summary>
    public record OpeningHoursTileComponentStyle(Style TextStyle, Color TextColor, Style SelectedTextStyle);
}
