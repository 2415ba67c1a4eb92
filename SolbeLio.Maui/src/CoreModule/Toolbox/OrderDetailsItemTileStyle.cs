namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
	/// <summary>
	/// Name and price each carry an error colour, and price also a reward colour, beside their
	/// normal colours.
	/// </summary>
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
