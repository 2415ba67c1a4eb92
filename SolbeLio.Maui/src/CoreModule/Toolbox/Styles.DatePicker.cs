/*
 * Holds the date format string, the state-dependent colors (unfocused, focused, error, success,
 * disabled) and the text styles that a date picker is drawn with, as one immutable record nested
 * in Styles.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// Being a positional record, two instances are equal only when all seventeen components match,
    /// and a variant can be derived with a with-expression that changes a single color or style.
    /// </summary>
    public record SolbeLioDatePickerStyle(
        string Format,
        Color PlaceholderTextColor,
        Color DateTextColor,
        Color DisabledDateTextColor,
        Color ClearButtonTextColor,
        Color UnfocusedStrokeColor,
        Color FocusedStrokeColor,
        Color ErrorStrokeColor,
        Color SuccessStrokeColor,
        Color HintTextColor,
        Style DateTextStyle,
        Style EmptyPlaceholderTextStyle,
        Style FilledPlaceholderTextStyle,
        Style ClearButtonTextStyle,
        Style HintTextStyle,
        Color ErrorTextColor,
        Style ErrorTextStyle);

    public partial record SolbeLioPickerStyle
    {
    }
}
