/*
 * Declares three positional records nested in the partial Styles record, each grouping the
 * background, shadow, text styles and colors one component is drawn with.
 */
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// Each text role has both a Style and its own Color, so callers supply them separately.
    /// </summary>
    public record CurrentlyPlacedOrderStepProgressCardStyle(Color BackgroundColor, Shadow Shadow, Style HeaderTextStyle, Color HeaderTextColor, Style OrderNumberTextStyle
        , Color OrderNumberTextColor);

    /// <summary>
    /// Unlike the two card styles here, this tile style has no Shadow.
    /// </summary>
    public record TopUpAmountTileStyle(Color BackgroundColor, Style AmountTextStyle, Color AmountTextColor);

    /// <summary>
    /// Positional construction must pass all fifteen values in declaration order; value equality
    /// compares every one.
    /// </summary>
    public record JalriLorComponentStyle(Color BackgroundColor, Shadow Shadow,
        Style HeaderTextStyle, Color HeaderTextColor,
        Style CardNumberTextStyle, Color CardNumberTextColor,
        Style BalanceHeaderTextStyle, Color BalanceHeaderTextColor,
        Style BalanceTextStyle, Color BalanceTextColor,
        Style ButtonTextStyle, Color ButtonTextColor, Color ButtonBackgroundColor,
        Color MainDividerColor, Color ButtonDividerColor);

}
