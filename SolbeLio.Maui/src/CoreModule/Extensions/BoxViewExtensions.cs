/*
 * Returns an animation callback that blends a BoxView's current color toward colorTo by the
 * progress value.
 */
namespace SolbeLio.Maui.CoreModule.Extensions;

public static class BoxViewExtensions
{
    public static Action<double> ColorToCallback(this BoxView boxView, Color colorTo)
    {
        return v => boxView.Color = boxView.Color.ColorTransformCallback(colorTo, v);
    }
}
