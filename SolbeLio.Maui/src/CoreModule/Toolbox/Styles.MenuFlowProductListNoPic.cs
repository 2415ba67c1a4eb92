namespace SolbeLio.Maui.CoreModule.Toolbox;

/// <summary>
/// Class that defines all the styles objects for use by the UI. Each 
/// component in the UI will have a single UI Styles object that defines all of 
/// the styling parameters to be used in the component. 
/// </summary>
public abstract partial record Styles
{
	/// <summary>
	/// Style object for product rows that show no picture, holding the name, price,
	/// quantity-control and divider settings. The parameters are positional, so reordering them
	/// changes every constructor call, and adjacent parameters of the same type, such as two
	/// Colors, still compile if swapped. As a record it gets value equality over all ten members,
	/// so any member whose own equality compares by reference makes otherwise identical styles
	/// unequal. Unlike its siblings it is not partial, so no other file can add members to it.
	/// </summary>
	public record MenuFlowProductListNoPicComponentStyle
	(
		Style NameTextStyle,
		Color NameTextColor,
		Style PriceTextStyle,
		Color PriceTextColor,
		Color IconsColor,
		Shadow IconsShadow,
		Color IconsBackgroundColor,
		Style QuantityTextStyle,
		Color QuantityTextColor,
		Color DividerColor
	) 
		: Styles;
}
