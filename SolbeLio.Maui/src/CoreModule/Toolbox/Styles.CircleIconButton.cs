/*
 * Nests an immutable positional record with a circle icon button's background color, alternative
 * background color and shadow.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public record CircleIconButtonStyle(
        Color BackgroundColor,
        Shadow ShadowStyle,
        Color AlternativeBackgroundColor
    );
}
