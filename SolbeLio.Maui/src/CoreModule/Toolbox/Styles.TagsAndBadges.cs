/*
 * Nested immutable records bundle the colors and text style for status indicators, banners,
 * order-type tags and badges, as members of the partial Styles record.
 */
using Shadow = Microsoft.Maui.Controls.Shadow;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
	/// <summary>
	/// Holds a separate color for each of the open, closed and closing-soon states, with one font
	/// color and text style shared by all three.
	/// </summary>
	public record OpeningStatusIndicatorStyle(Color OpenColor, Color ClosedColor, Color ClosingSoonColor, Color FontColor, Style TextStyle);

	public record NoOnlineOrdersBannerStyle(Color BackgroundColor, Color FontColor, Style TextStyle);

	public record OrderTypeTagStyle(Color BackgroundColor, Color FontColor, Style TextStyle);

	public record DietaryTagBadgeStyle(Color BackgroundColor, Color FontColor, Style TextStyle);

	public record NewBadgeStyle(Color BackgroundColor, Color FontColor, Style TextStyle);

	public record TextBadgeStyle(Color BackgroundColor, Color FontColor, Style TextStyle);
}
