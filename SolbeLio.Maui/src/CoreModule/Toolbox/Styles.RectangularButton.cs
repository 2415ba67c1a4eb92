/*
 * Nests a record of label style, label color and dashed border color for rectangular buttons.
 */
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public record RectangularButtonStyle(
        Microsoft.Maui.Controls.Style LabelTextStyle,
        Color LabelColor,
        Color DashedBorderColor
    );
}
