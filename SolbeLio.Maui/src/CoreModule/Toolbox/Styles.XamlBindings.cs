/*
 * Groups the visual settings of several UI components into positional records nested in Styles,
 * each pairing MAUI Style objects with Color or Shadow values; the aliases fix Style and Shadow to
 * the MAUI Controls types.
 */
using Microsoft.Maui.Graphics;
using Shadow = Microsoft.Maui.Controls.Shadow;
using Style = Microsoft.Maui.Controls.Style;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public record IconBadgeStyle(Color BorderColor, Shadow Shadow);
    /// <summary>
    /// Success, warning and error each take a background color, a title style and color, and a
    /// description style and color, so callers pass all fifteen values in that order.
    /// </summary>
    public record ToasterStyle(
        Color SuccessBackgroundColor,
        Style SuccessTitleTextStyle,
        Color SuccessTitleTextColor,
        Style SuccessDescriptionTextStyle,
        Color SuccessDescriptionTextColor,
        Color WarningBackgroundColor,
        Style WarningTitleTextStyle,
        Color WarningTitleTextColor,
        Style WarningDescriptionTextStyle,
        Color WarningDescriptionTextColor,
        Color ErrorBackgroundColor,
        Style ErrorTitleTextStyle,
        Color ErrorTitleTextColor,
        Style ErrorDescriptionTextStyle,
        Color ErrorDescriptionTextColor);
    public record CurrentlyPlacedOrderStepProgressBarComponentStyle(Color SelectedColor, Color UnselectedColor);
    /// <summary>
    /// Queue position has its own background color, besides its text style and color.
    /// </summary>
    public record CurrentlyPlacedOrderStepProgressComponentStyle(
        Style StatusTextStyle,
        Color StatusTextColor,
        Style QueueDescriptionTextStyle,
        Color QueueDescriptionTextColor,
        Style QueuePositionTextStyle,
        Color QueuePositionTextColor,
        Color QueuePositionBackgroundColor);
}
