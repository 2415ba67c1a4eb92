// Stand-in for SkiaSharp.Views.Maui: conversions between MAUI and SkiaSharp types.
namespace SkiaSharp.Views.Maui;

public static class Extensions
{
    public static SKColor ToSKColor(this Color color) =>
        new(ToByte(color.Red), ToByte(color.Green), ToByte(color.Blue), ToByte(color.Alpha));

    private static byte ToByte(float component) => (byte)Math.Round(Math.Clamp(component, 0f, 1f) * 255);
}
