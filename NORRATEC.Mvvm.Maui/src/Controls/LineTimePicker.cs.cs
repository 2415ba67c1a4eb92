/*
 * Time picker with a bindable border color and placeholder text, which hands placeholder display
 * to a native control object assigned from outside.
 */
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Mvvm.Maui.Controls;

public class LineTimePicker : TimePicker
{
    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(propertyName: nameof(BorderColor), returnType: typeof(string),
        declaringType: typeof(LineDatePicker), defaultValue: null);

    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(propertyName: nameof(Placeholder), returnType: typeof(string),
        declaringType: typeof(LineDatePicker), defaultValue: null);

    /// <summary>
    /// Must be assigned before ShowPlaceholder is called, because that method dereferences it
    /// without a null check.
    /// </summary>
    public IPlaceholderPicker NativeControlInstance { get; set; }

    public string BorderColor
    {
        get => (string)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    /// <summary>
    /// Both defaults are stored as local values: a transparent border and an hh:mm placeholder.
    /// </summary>
    public LineTimePicker()
    {
        BorderColor = "Transparent";
        Placeholder = "hh:mm";
    }

    /// <summary>
    /// Passes the current Placeholder text, so a changed placeholder is picked up on the next call.
    /// </summary>
    public void ShowPlaceholder() => NativeControlInstance.ShowPlaceholder(Placeholder);
}
