/*
 * Groups the visual settings for a menu flow into positional records nested in Styles: one for a
 * product tile, one for a product list row without a picture, and one for a page container with
 * collapsed and expanded header states. Each record carries Color, Style and DropShadow values and
 * declares no logic here, so a caller builds one by passing every value to its constructor in the
 * declared order. Because they are records, two instances with equal values compare equal, and a
 * variant can be made with a with expression that changes a few values and keeps the rest.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {

        public partial record MenuFlowProductTileStyle(
            Color ImageBackgroundColor,
			DropShadow CardShadow,
			Color DefaultBorderColor,
            Color SelectedBorderColor,
            Color SurfaceColor,
            Color ProductNameFontColor,
            Style ProductNameFontStyle,
            Color PriceFontColor,
            Style PriceFontStyle,
            Color CaloriesFontColor,
            Style CaloriesFontStyle
            );

        /// <summary>
        /// Unlike the other two records this one is not partial, so its members are just these ten
        /// positional properties plus what any record declaration supplies. Arguments are matched
        /// by position, so swapping two values of the same type, such as IconsColor and
        /// IconsBackgroundColor, still compiles but swaps the colors on screen.
        /// </summary>
        public record MenuFlowProductListNoPicComponentStyle(
            Style NameTextStyle,
            Color NameTextColor,
            Style PriceTextStyle,
            Color PriceTextColor,
            Color IconsColor,
            DropShadow IconsShadow,
            Color IconsBackgroundColor,
            Style QuantityTextStyle,
            Color QuantityTextColor,
            Color DividerColor
            );

        public partial record MenuFlowPageContainerStyle(
            Color CollapsedHeaderUnselectedPageIndicatorBackgroundColor,
            Color CollapsedHeaderSelectedPageIndicatorBackgroundColor,
            Style CollapsedHeaderPageIndicatorTextStyle,
            Color CollapsedHeaderPageIndicatorTextColor,
            Style CollapsedHeaderTitleTextStyle,
            Color CollapsedHeaderTitleTextColor,
            Style CollapsedHeaderFriendlyNameTextStyle,
            Color CollapsedHeaderFriendlyNameTextColor,
            Style CollapsedHeaderSelectedProductsTextStyle,
            Color CollapsedHeaderSelectedProductsTextColor,
            Color ExpandedHeaderIndicatorBackgroundColor,
            Style ExpandedHeaderPageIndicatorTextStyle,
            Color ExpandedHeaderPageIndicatorTextColor,
            Color ExpandedHeaderPageIndicatorCompletedTextColor,
            Color ExpandedHeaderPageIndicatorBackgroundColor,
            Color ExpandedHeaderPageIndicatorCompletedBackgroundColor,
            Style ExpandedHeaderTitleTextStyle,
            Color ExpandedHeaderTitleTextColor,
            Style ExpandedHeaderSelectionIndicatorTextStyle,
            Color ExpandedHeaderSelectionIndicatorTextColor,
            Color ExpandedHeaderSelectionIndicatorBackgroundColor,
            Color ExpandedHeaderSelectionIndicatorCompletedBackgroundColor,
            Style ExpandedHeaderLeftToChooseTextStyle,
            Color ExpandedHeaderLeftToChooseTextColor,
            Color AddIconButtonBackgroundColor,
            Color AddIconButtonColor,
            DropShadow AddIconButtonShadow,
            Color DividingLineColor
        );
	}
}
