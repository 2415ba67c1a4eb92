namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
	public partial record MenuFlowProductTileStyle(
		Color ImageBackgroundColor,
		Shadow CardShadow,
		Color DefaultBorderColor,
		Color SelectedBorderColor,
		Color SurfaceColor,
		Color ProductNameFontColor,
		Style ProductNameFontStyle,
		Color PriceFontColor,
		Style PriceFontStyle,
		Color CaloriesFontColor,
		Style CaloriesFontStyle);
}
