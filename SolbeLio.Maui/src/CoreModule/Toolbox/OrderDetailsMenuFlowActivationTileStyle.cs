/*
 * Extends the partial Styles record with an immutable set of border, name, price and description
 * text styles and colors.
 */
namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
	/// <summary>
	/// Unlike OrderDetailsItemTileStyle, this record is not partial and replaces the extra label
	/// and value pair with one description style.
	/// </summary>
	public record OrderDetailsMenuFlowActivationTileStyle(
		Color BorderColor,
		Style NameTextStyle,
		Color NameTextColor,
		Color NameErrorTextColor,
		Style PriceTextStyle,
		Color PriceTextColor,
		Color PriceRewardTextColor,
		Color PriceErrorTextColor,
		Style DescriptionTextStyle,
		Color DescriptionTextColor
		);
}
