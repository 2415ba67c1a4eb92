namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
	public partial record OrderDetailsItemTileStyle(
		Color BorderColor,
		Style NameTextStyle,
		Color NameTextColor,
		Color NameErrorTextColor,
		Style PriceTextStyle,
		Color PriceTextColor,
		Color PriceRewardTextColor,
		Color PriceErrorTextColor,
		Style ExtraTextStyle,
		Color ExtraLabelTextColor,
		Color ExtraValueTextColor
		);
}
