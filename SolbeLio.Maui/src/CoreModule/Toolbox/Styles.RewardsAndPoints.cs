/*
 * Holds the visual settings for three rewards and points components as positional records nested
 * in the partial Styles record. These records only carry values; view code reads their properties
 * to apply colours, shadows, padding and text styles.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using static Microsoft.Maui.Graphics.Color;
using Shadow = Microsoft.Maui.Controls.Shadow;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// Each text Style is paired with its own Color, so text colour can be set apart from the
    /// shared style.
    /// </summary>
    public record SmallRewardsStatusComponentStyle
    (
        Color BackgroundColor,
        Shadow Shadow,
        Thickness Padding,
        Style TitleTextStyle,
        Color TitleTextColor,
        Style RewardsTextStyle,
        Color RewardsTextColor,
        Color BadgeColor,
        Style BadgeTextStyle,
        Color BadgeTextColor,
        double BadgeTextTranslationY
    );

    /// <summary>
    /// Positional records compare by value, so two instances with equal members are equal.
    /// </summary>
    public record MemberPointsTileStyle
    (
        Color BackgroundColor,
        Shadow Shadow,
        Thickness Padding,
        Style TitleTextStyle,
        Color TitleTextColor,
        Style BalanceTextStyle,
        Color BalanceTextColor,
        Style PointsTextStyle,
        Color PointsTextColor,
        Style RedemptionRateDescriptionStyle,
        Color RedemptionRateDescriptionColor
    );

    /// <summary>
    /// Only the selected background colour is configurable here.
    /// </summary>
    public record LocationTileStyle
    (
        Color SelectedBackgroundColor
    );
}
