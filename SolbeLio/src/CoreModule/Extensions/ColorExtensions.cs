/*
 * Converts between "#RRGGBB" text and System.Drawing.Color, dropping alpha; parsed colors come out
 * fully opaque.
 */
using System.Globalization;

namespace SolbeLio.CoreModule.Extensions;

public static class ColorExtensions
{
    /// <summary>
    /// Skips the first character and reads three two-digit hex pairs; shorter input or non-hex
    /// digits throw.
    /// </summary>
    public static System.Drawing.Color FromHex(this string hex)
    {
        return System.Drawing.Color.FromArgb(
            int.Parse(hex.Substring(1, 2), NumberStyles.HexNumber),
            int.Parse(hex.Substring(3, 2), NumberStyles.HexNumber),
            int.Parse(hex.Substring(5, 2), NumberStyles.HexNumber)
        );
    }

    public static string ToHex(this System.Drawing.Color color)
    {
        return $"#{color.R:X2}{color.G:X2}{color.B:X2}"; 
    } 
}
