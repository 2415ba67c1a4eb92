// Stand-in for CommunityToolkit.Maui.Core: colour component setters used by the colour animations.
namespace CommunityToolkit.Maui.Core.Extensions;

/// <summary>
/// Each method returns a copy of the colour with one component replaced (0 to 1); the others are kept.
/// </summary>
public static class ColorConversionExtensions
{
    public static Color WithRed(this Color baseColor, double newR) =>
        new((float)newR, baseColor.Green, baseColor.Blue, baseColor.Alpha);

    public static Color WithGreen(this Color baseColor, double newG) =>
        new(baseColor.Red, (float)newG, baseColor.Blue, baseColor.Alpha);

    public static Color WithBlue(this Color baseColor, double newB) =>
        new(baseColor.Red, baseColor.Green, (float)newB, baseColor.Alpha);
}
