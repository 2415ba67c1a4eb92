/*
 * Builds an animation callback that blends a Label's text color toward a target color as the
 * progress value runs from 0 to 1.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Extensions;

using System;
using global::Xamarin.Forms;

public static class LabelExtensions
{
    #region Public Static Methods

    public static Action<double> TextColorToCallback(this Label label, Color colorTo)
    {
        return v => label.TextColor = ColorExtensions.ColorTransformCallback(label.TextColor, colorTo, v);
    }

    #endregion
}
