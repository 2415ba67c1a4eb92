/*
 * Sets a Border's background to a 0.99-alpha copy and straight back, changing the property twice;
 * null stays null.
 */
namespace SolbeLio.Maui.CoreModule.Extensions;

public static class BorderExtensions
{
    public static void ForceUpdateStroke(this Border border)
    {
        var backgroundColor = border.BackgroundColor;
        border.BackgroundColor = backgroundColor?.WithAlpha(0.99f);
        border.BackgroundColor = backgroundColor;
    }
}
