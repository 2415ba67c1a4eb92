namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
	public partial record OrderSummaryHeaderComponentStyle(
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
		Style DiscountInfoLabelStyle);
}
