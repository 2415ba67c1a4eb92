/*
 * Color helpers that blend linearly between two colors for animation callbacks and convert
 * System.Drawing colors.
 */
using Color = Microsoft.Maui.Graphics.Color;

namespace SolbeLio.Maui.CoreModule.Extensions;

public static class ColorExtensions
{
    public static Color ColorTransformCallback(this Color color, Color colorTo, double t)
    {
        // A null start color is treated as transparent.
        color ??= Colors.Transparent;
        
        // Each channel moves by t of the gap. For example, red 0.2 toward 1.0 at t 0.25 gives 0.4.
        var red = color.Red + t * (colorTo.Red - color.Red);
        var green = color.Green + t * (colorTo.Green - color.Green);
        var blue = color.Blue + t * (colorTo.Blue - color.Blue);
        var alpha = color.Alpha + t * (colorTo.Alpha - color.Alpha);
        return Color.FromRgba(red, green, blue, alpha);
    }
    
    public static Color ToMauiColor(this System.Drawing.Color systemColor)
    {
        // Passes the 0–255 channel values, alpha included.
        return new Color(systemColor.R, systemColor.G, systemColor.B, systemColor.A);
    }
}
