/*
 * Two immutable positional records nested in the Styles partial record carry layout margins and
 * text styling for location list and location selection components, with no behavior of their own.
 */
using Microsoft.Maui.Controls.Shapes;

namespace SolbeLio.Maui.CoreModule.Toolbox;
public abstract partial record Styles
{
    public record LocationListComponentStyle(Thickness ButtonAdditionalMargin, Thickness LabelAdditionalMargin);

    /// <summary>
    /// Each text element gets a Style paired with a separate text Color.
    /// </summary>
    public record OrderConfigLocationSelectionComponentStyle(
        Style LocationDisabledDescriptionStyle,
        Color LocationDisabledDescriptionTextColor,
        Style LocationNameStyle,
        Color LocationNameTextColor,
        Style LocationAddressStyle,
        Color LocationAddressTextColor,
        Style LocationDistanceStyle,
        Color LocationDistanceTextColor);
}
