/*
 * Nests a positional record of colors, shadow, text style, height and shape for a collar button.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// ButtonHeight is unsigned, so a negative height cannot be stored.
    /// </summary>
    public record CollarButtonStyle(
        Shadow CollarShadowStyle,
        Color CollarBackgroundColor,
        Color ButtonBackgroundColor,
        Color TextColor,
        Style TextStyle,
        uint ButtonHeight,
        IShape ButtonShape
    );
}
