/*
 * Bundles the colors, text styles and one padding value for an order summary header into a single
 * immutable value that code elsewhere can pass around, nested inside the abstract partial Styles
 * record.
 */
using Xamarin.Forms.PancakeView;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// As a positional record, it gets a constructor that needs all twenty-five values and
        /// init-only properties. Two instances with equal values compare as equal, and `with`
        /// expressions can copy one while changing single entries.
        /// </summary>
        public record OrderSummaryHeaderComponentStyle(
           Color BackgroundColor,
           Color CartButtonsBackgroundColor,
           Style CartButtonsTextStyle,
           Color CartButtonsTextColor,
           Color CartButtonsBadgeColor,
           Color CartButtonsBadgeDisabledColor,
           Style CartButtonsBadgeTextStyle,
           Color CartButtonBadgeTextColor,
           Color CartButtonBadgeDisabledTextColor,
           Color CartButtonBadgePlusColor,
           Style CartOrderTypeDescriptionTextStyle,
           Color CartOrderTypeDescriptionTextColor,
           Style CartLocationTextStyle,
           Color CartLocationTextColor,
           Style CartEstimatedTimeTextStyle,
           Color CartEstimatedTimeTextColor,
           Color CartStrokeColor,
           Style CheckoutTitleTextStyle,
           Color CheckoutTitleTextColor,
           Color CheckoutChevronColor,
           Thickness CartHeaderButtonsPadding,
           Color CartCloseIconColor,
           Color DiscountInfoOutlineButtonColor,
           Color DiscountInfoLabelColor,
           Style DiscountInfoLabelStyle
           );
    }
}
