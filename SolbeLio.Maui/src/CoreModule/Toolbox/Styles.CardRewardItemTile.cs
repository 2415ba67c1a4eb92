/*
 * Declares a nested positional record inside the abstract partial Styles record that bundles MAUI
 * Style and Color values for a card reward tile, with no logic of its own.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// All values are set through the constructor in this order, and with-expressions give copies
    /// that change single values; expiry has separate future and expired Style and Color pairs.
    /// </summary>
    public record CardRewardItemTile(Style CardNameStyle,
        Color CardNameColor,
        Style DescriptionStyle,
        Color DescriptionTextColor,
        Color PointsBorderColor,
        Style MoreInfoStyle,
        Color MoreInfoBackgroundColor,
        Color MoreInfoTextColor,
        Style PointsStyle,
        Color PointsTextColor,
        Style ExpiryFutureStyle,
        Color ExpiryFutureTextColor,
        Style ExpiredStyle,
        Color ExpiredTextColor,
        Color BackgroundHighLightColor);
}
