/*
 * Declares immutable positional records inside the abstract partial record Styles, each bundling
 * the Xamarin.Forms styles and colors for one UI element: a log-in/sign-up tab, a search bar and a
 * cart item tile. Being records, they compare by value and can be copied with changes through with
 * expressions.
 */
using PancakeView = Xamarin.Forms.PancakeView;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// Unselected and selected text each get their own style and color; the drop shadow type
        /// comes from the PancakeView library.
        /// </summary>
        public record LogInSignUpTabComponentStyle
        (
            Color BackgroundColor,
            PancakeView.DropShadow Shadow,
            Style TextStyle,
            Color TextColor,
            Style SelectedTextStyle,
            Color SelectedTextColor,
            Color BorderColor
        );

        public partial record SignInSignUpTypeComponentStyle;

        /// <summary>
        /// PlaceholderStyle is the last parameter, after CloseIconColor, so positional construction
        /// must pass it fifth.
        /// </summary>
        public record SearchBarComponentStyle
        (
            Style TextStyle,
            Color TextColor,
            Color PlaceholderColor,
            Color CloseIconColor,
            Style PlaceholderStyle
        );
        /// <summary>
        /// FreeTextColor sits between PriceTextStyle and PriceTextColor, and both are Color, so
        /// swapping them in a positional call still compiles.
        /// </summary>
        public record CartItemTileStyle
        (
            Color BackgroundColor,
            Style NameTextStyle,
            Color NameTextColor,
            Style PriceTextStyle,
            Color FreeTextColor,
            Color PriceTextColor,
            Style DescriptionTextStyle,
            Color DescriptionTextColor,
            Style QuantityTextStyle,
            Color QuantityTextColor,
            Color BorderColor
        );

        public partial record CardRewardItemTile(
            Style ItemTextStyle,
            Color ItemTextColor,

            Style PriceTextStyle,
            Color PriceTextColor,
            Color FreeProductPriceTextColor,

            Style DescriptionTextStyle,
            Color DescriptionTextColor,

            Color RedeemedRewardsBackgroundColor,
            Style RedeemedRewardsTextStyle,
            Color RedeemedRewardsTextColor,

            Style RedeemedRewardsItemTextStyle,
            Color RedeemedRewardsItemTextColor,

            Style ItemQuantityTextStyle,
            Color ItemQuantityTextColor,

            Color BorderColor);
    }
}
