/*
 * Lays out a four-row, two-column grid in code and repaints every part from a single method,
 * UpdateLook. That method is rerun whenever the date, hint, error text, validation state or lock
 * changes, and whenever the inner picker gains or loses focus. It recomputes everything from the
 * current values, so the order of those changes does not matter. SelectedDate is two-way bound to
 * the inner NullableDatePicker, so picking a date sets SelectedDate, which in turn reruns
 * UpdateLook. Placeholder is the exception: it only writes the label text and skips UpdateLook.
 */
using System.Windows.Input;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Inputs;

/// <summary>
/// A date field (Styles.SolbeLioDatePicker): the placeholder sits in the field while no date is
/// chosen and above it once one is; SelectedDate (two-way, null for none) is shown in the style's
/// format; the clear link (while a date is set and the field is not locked) runs ClearCommand. The
/// underline takes the focused, error or success colour, and below it the hint shows, or the error
/// text while ValidationState is Error. A locked field shows its date but cannot be changed.
/// </summary>
public class SolbeLioDatePicker : Grid
{
    /// <summary>
    /// Two-way by default, so a date chosen in the inner picker flows back to whatever is bound
    /// here.
    /// </summary>
    public static readonly BindableProperty SelectedDateProperty =
        BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(SolbeLioDatePicker), null, BindingMode.TwoWay,
            propertyChanged: (bindable, _, _) => ((SolbeLioDatePicker)bindable).UpdateLook());

    /// <summary>
    /// Only the label text depends on this property, so it skips UpdateLook. The empty default
    /// raises no callback, so the label has no text until a placeholder is set.
    /// </summary>
    public static readonly BindableProperty PlaceholderProperty =
        BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(SolbeLioDatePicker), string.Empty,
            propertyChanged: (bindable, _, newValue) => ((SolbeLioDatePicker)bindable)._placeholderLabel.Text = (string?)newValue);

    public static readonly BindableProperty HintProperty =
        BindableProperty.Create(nameof(Hint), typeof(string), typeof(SolbeLioDatePicker), string.Empty,
            propertyChanged: (bindable, _, _) => ((SolbeLioDatePicker)bindable).UpdateLook());

    public static readonly BindableProperty ErrorTextProperty =
        BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(SolbeLioDatePicker), string.Empty,
            propertyChanged: (bindable, _, _) => ((SolbeLioDatePicker)bindable).UpdateLook());

    /// <summary>
    /// With the default NotValidated, which is neither Error nor Success, the underline colour
    /// follows the picker's focus.
    /// </summary>
    public static readonly BindableProperty ValidationStateProperty =
        BindableProperty.Create(nameof(ValidationState), typeof(ValidationState), typeof(SolbeLioDatePicker), ValidationState.NotValidated,
            propertyChanged: (bindable, _, _) => ((SolbeLioDatePicker)bindable).UpdateLook());

    public static readonly BindableProperty IsLockedProperty =
        BindableProperty.Create(nameof(IsLocked), typeof(bool), typeof(SolbeLioDatePicker), false,
            propertyChanged: (bindable, _, _) => ((SolbeLioDatePicker)bindable).UpdateLook());

    /// <summary>
    /// There is no callback; the clear tap's binding follows this property directly.
    /// </summary>
    public static readonly BindableProperty ClearCommandProperty =
        BindableProperty.Create(nameof(ClearCommand), typeof(ICommand), typeof(SolbeLioDatePicker));

    private readonly Label _placeholderLabel;
    private readonly NullableDatePicker _datePicker;
    private readonly Label _clearLabel;
    private readonly BoxView _underline;
    private readonly Label _bottomLabel;

    public SolbeLioDatePicker()
    {
        var style = Styles.SolbeLioDatePicker;

        // Row 0 holds the raised placeholder, row 1 the picker and the clear link, row 2 a
        // one-unit underline, and row 3 the hint or error text. The Star column holds the picker
        // and the Auto column the clear link.
        RowDefinitions = new RowDefinitionCollection(
            new RowDefinition(GridLength.Auto),
            new RowDefinition(GridLength.Auto),
            new RowDefinition(1),
            new RowDefinition(GridLength.Auto));
        ColumnDefinitions = new ColumnDefinitionCollection(
            new ColumnDefinition(GridLength.Star),
            new ColumnDefinition(GridLength.Auto));

        // While no date is set, this label sits over the picker in row 1. Being input-transparent,
        // it lets a tap reach the picker beneath it.
        _placeholderLabel = new Label { TextColor = style.PlaceholderTextColor, InputTransparent = true };
        _datePicker = new NullableDatePicker { Format = style.Format, Style = style.DateTextStyle };
        // The binding's source is this control, not its BindingContext, so the inner picker and
        // SelectedDate stay linked whatever context the page sets.
        _datePicker.SetBinding(NullableDatePicker.NullableDateProperty, new Binding(nameof(SelectedDate), BindingMode.TwoWay, source: this));
        // Focus is not a bindable property of this control, so these two handlers are what switch
        // the underline between the focused and unfocused colours.
        _datePicker.Focused += (_, _) => UpdateLook();
        _datePicker.Unfocused += (_, _) => UpdateLook();

        _clearLabel = new Label
        {
            Style = style.ClearButtonTextStyle,
            TextColor = style.ClearButtonTextColor,
            VerticalOptions = LayoutOptions.Center,
            Text = TextResources.BirthdayPickerClearButtonText,
        };
        // No CommandParameter is bound, so ClearCommand runs with null.
        var clearTap = new TapGestureRecognizer();
        clearTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(ClearCommand), source: this));
        _clearLabel.GestureRecognizers.Add(clearTap);

        _underline = new BoxView();
        _bottomLabel = new Label { Margin = new Thickness(0, 8, 0, 0) };

        // Row 0 is only the starting place for the placeholder; UpdateLook moves it to row 1 while
        // there is no date.
        this.Add(_placeholderLabel, 0, 0);
        this.Add(_datePicker, 0, 1);
        this.Add(_clearLabel, 1, 1);
        this.Add(_underline, 0, 2);
        // The underline and the bottom text span both columns, so they also run beneath the clear
        // link.
        _underline.SetValue(ColumnSpanProperty, 2);
        this.Add(_bottomLabel, 0, 3);
        _bottomLabel.SetValue(ColumnSpanProperty, 2);

        // The defaults raise no callbacks, so this first pass gives the empty, unlocked,
        // unvalidated look.
        UpdateLook();
    }

    public DateTime? SelectedDate
    {
        get => (DateTime?)GetValue(SelectedDateProperty);
        set => SetValue(SelectedDateProperty, value);
    }

    public string? Placeholder
    {
        get => (string?)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    public string? Hint
    {
        get => (string?)GetValue(HintProperty);
        set => SetValue(HintProperty, value);
    }

    public string? ErrorText
    {
        get => (string?)GetValue(ErrorTextProperty);
        set => SetValue(ErrorTextProperty, value);
    }

    public ValidationState ValidationState
    {
        get => (ValidationState)GetValue(ValidationStateProperty);
        set => SetValue(ValidationStateProperty, value);
    }

    public bool IsLocked
    {
        get => (bool)GetValue(IsLockedProperty);
        set => SetValue(IsLockedProperty, value);
    }

    public ICommand? ClearCommand
    {
        get => (ICommand?)GetValue(ClearCommandProperty);
        set => SetValue(ClearCommandProperty, value);
    }

    private void UpdateLook()
    {
        var style = Styles.SolbeLioDatePicker;
        var hasDate = SelectedDate.HasValue;
        var isError = ValidationState == ValidationState.Error;

        // Without a date the placeholder stands in the field's row; with one it moves above it.
        _placeholderLabel.SetValue(RowProperty, hasDate ? 0 : 1);
        _placeholderLabel.Style = hasDate ? style.FilledPlaceholderTextStyle : style.EmptyPlaceholderTextStyle;
        // Without a date the picker is only made fully transparent, not hidden. It keeps its place
        // under the placeholder and can still be tapped open.
        _datePicker.Opacity = hasDate ? 1 : 0;
        // A locked field cannot open the picker, shows its date in the disabled colour and hides
        // the clear link.
        _datePicker.IsEnabled = !IsLocked;
        _datePicker.TextColor = IsLocked ? style.DisabledDateTextColor : style.DateTextColor;
        _clearLabel.IsVisible = hasDate && !IsLocked;

        // Error wins over Success, and both win over focus. For example, a focused field in
        // Success shows the success colour, not the focused one.
        _underline.Color = isError
            ? style.ErrorStrokeColor
            : ValidationState == ValidationState.Success
                ? style.SuccessStrokeColor
                : _datePicker.IsFocused ? style.FocusedStrokeColor : style.UnfocusedStrokeColor;

        // In Error the row shows ErrorText, otherwise Hint. The row is hidden whenever the chosen
        // text is null or empty, so an Error state with empty ErrorText shows no text below the
        // underline.
        _bottomLabel.Text = isError ? ErrorText : Hint;
        _bottomLabel.Style = isError ? style.ErrorTextStyle : style.HintTextStyle;
        _bottomLabel.TextColor = isError ? style.ErrorTextColor : style.HintTextColor;
        _bottomLabel.IsVisible = !string.IsNullOrEmpty(_bottomLabel.Text);
    }
}
