namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
	public partial record OrderDetailsComponentStyle(
		Color BackgroundColor,
		Shadow? Shadow,
		Style TitleTextStyle,
		Color TitleTextColor,
		Color BorderColor,
		Style DiscountTextStyle,
		Color DiscountTextColor,
		Style SubtotalTextStyle,
		Color SubtotalTextColor,
		Style TipTextStyle,
		Color TipTextColor,
		Style PointsRedeemedTextStyle,
		Color PointsRedeemedTextColor,
		Style JalriLorRedeemedTextStyle,
		Color JalriLorRedeemedTextColor,
		Style TotalTextStyle,
		Color TotalTextColor,
		Style TotalToPayTextStyle,
		Color TotalToPayTextColor,
		Color TotalToPayErrorTextColor,
		Style PaidWithTextStyle,
		Color PaidWithTextColor,
		Style SurchargeTextStyle,
		Color SurchargeTextColor
		);
}
