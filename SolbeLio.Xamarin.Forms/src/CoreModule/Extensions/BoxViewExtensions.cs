/*
 * Returns an animation callback that moves a BoxView's color toward a target color, using the
 * animation's progress value v, from 0 to 1, as the blend factor.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Extensions
{
    using System;
    using global::Xamarin.Forms;

    public static class BoxViewExtensions
    {
        #region Public Static Methods

        public static Action<double> ColorToCallback(this BoxView boxView, Color colorTo)
        {
            return v => boxView.Color = ColorExtensions.ColorTransformCallback(boxView.Color, colorTo, v);
        }

        #endregion
    }
}
