/*
 * Style data for the stores region search bar: a text style, a text color and a close-icon color.
 */
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
	public partial record RegionSearchSuggestionTileStyle;
	
	public record StoresRegionSearchBarComponentStyle(
		Style RegionTextStyle,
		Color TextColor,
		Color CloseIconColor);
}
