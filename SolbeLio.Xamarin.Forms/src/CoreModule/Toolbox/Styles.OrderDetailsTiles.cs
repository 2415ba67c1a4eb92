/*
 * Nested records bundle the colors and optional Xamarin.Forms text styles for order-detail tiles,
 * with nullable annotations letting a tile omit a text style.
 */
#nullable enable

using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

public abstract partial record Styles
{
    public partial record OrderDetailsComponentStyle
    {
    }
        
    /// <summary>
    /// Price gets separate normal, reward and error colors, and the extra text uses one style with
    /// distinct label and value colors.
    /// </summary>
    public record OrderDetailsItemTileStyle(
        Color BorderColor,
        Style? NameTextStyle,
        Color NameTextColor,
        Color NameErrorTextColor,
        Style? PriceTextStyle,
        Color PriceTextColor,
        Color PriceRewardTextColor,
        Color PriceErrorTextColor,
        Style? ExtraTextStyle,
        Color ExtraLabelTextColor,
        Color ExtraValueTextColor);
        
    /// <summary>
    /// Matches the item tile except that a single description style and color replace the extra
    /// label/value pair.
    /// </summary>
    public record OrderDetailsMenuFlowActivationTileStyle(
        Color BorderColor,
        Style? NameTextStyle,
        Color NameTextColor,
        Color NameErrorTextColor,
        Style? PriceTextStyle,
        Color PriceTextColor,
        Color PriceRewardTextColor,
        Color PriceErrorTextColor,
        Style? DescriptionTextStyle,
        Color DescriptionTextColor);
}
