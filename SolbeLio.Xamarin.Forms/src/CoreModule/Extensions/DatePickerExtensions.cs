/*
 * Returns an animation callback that shifts a DatePicker's text color toward a target color, using
 * the progress value v, from 0 to 1, as the blend factor.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Extensions
{
    using System;
    using global::Xamarin.Forms;

    public static class DatePickerExtensions
    {
        #region Public Static Methods

        public static Action<double> TextColorToCallback(this DatePicker datePicker, Color colorTo)
        {
            return v => datePicker.TextColor = ColorExtensions.ColorTransformCallback(datePicker.TextColor, colorTo, v);
        }

        #endregion
    }
}
