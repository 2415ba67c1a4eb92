/*
 * Adds to the partial Styles record a nested positional record that holds the Style and Color
 * values for a cart item tile and carries no behaviour.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// Free and normal prices share PriceTextStyle but take separate colors; the ItemDiscountReward
    /// values form their own group: a background, a remove-button color, and title and discount
    /// Style and Color pairs.
    /// </summary>
    public record CartItemTileStyle(Color BackgroundColor,
        Style NameTextStyle,
        Color NameTextColor,
        Style PriceTextStyle,
        Color FreeTextColor,
        Color PriceTextColor,
        Style DescriptionTextStyle,
        Color DescriptionTextColor,
        Color ItemDiscountRewardBackgroundColor,
        Color ItemDiscountRewardRemoveButtonColor,
        Style ItemDiscountRewardTitleTextStyle,
        Color ItemDiscountRewardTitleTextColor,
        Style ItemDiscountRewardDiscountTextStyle,
        Color ItemDiscountRewardDiscountTextColor,
        Style QuantityTextStyle,
        Color QuantityTextColor,
        Color BorderColor);
}
