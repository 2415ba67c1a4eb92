/*
 * Returns an animation callback that blends a Label's current text color toward colorTo.
 */
namespace SolbeLio.Maui.CoreModule.Extensions;

public static class LabelExtensions
{
    public static Action<double> TextColorToCallback(this Label label, Color colorTo)
    {
        return v => label.TextColor = label.TextColor.ColorTransformCallback(colorTo, v);
    }
}
