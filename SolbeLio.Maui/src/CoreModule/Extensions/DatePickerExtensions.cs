/*
 * Returns an animation callback that blends a DatePicker's current text color toward colorTo by
 * the progress value.
 */
namespace SolbeLio.Maui.CoreModule.Extensions;

public static class DatePickerExtensions
{
    public static Action<double> TextColorToCallback(this DatePicker datePicker, Color colorTo)
    {
        return v => datePicker.TextColor = datePicker.TextColor.ColorTransformCallback(colorTo, v);
    }
}
