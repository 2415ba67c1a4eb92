namespace SolbeLio.Xamarin.Forms.CoreModule.Extensions;

using global::Xamarin.Forms;

public static class ColorExtensions
{
    #region Public Static Methods

    /// <summary>
    /// Transforms color to colorTo using value between 0 and 1, used for animating purposes.
    /// </summary>
    public static Color ColorTransformCallback(this Color color, Color colorTo, double t)
    {
        // Linear blend per channel: r = from + t * (to - from), e.g. from 0.2 to 1.0 at t = 0.5
        // gives 0.6. Alpha is blended too.
        double r = color.R + (t * (colorTo.R - color.R));
        double g = color.G + (t * (colorTo.G - color.G));
        double b = color.B + (t * (colorTo.B - color.B));
        double a = color.A + (t * (colorTo.A - color.A));
        return Color.FromRgba(r, g, b, a);
    }

    #endregion
}
