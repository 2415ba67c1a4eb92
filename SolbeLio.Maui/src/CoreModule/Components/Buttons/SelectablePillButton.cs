/*
 * Builds a pill from a RoundedBorderView with a dashed stroke and a Label, and restyles both
 * through UpdateLook whenever IsSelected changes. One TapGestureRecognizer serves both modes: its
 * bound command runs CustomTapCommand, and its Tapped handler flips IsSelected only when no
 * command is set. IsSelected uses the default OneWay mode, so a self-toggle is written back to a
 * bound source only if that binding asks for TwoWay.
 */
using System.Windows.Input;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// A pill with Text, drawn selected or unselected after IsSelected (colours, border and text
/// style of Styles.SelectablePillButton); a tap runs CustomTapCommand with CommandParameter and
/// leaves IsSelected to whoever binds it, or, where no command is set (a plain toggle such as a
/// nutritional preference), turns IsSelected over.
/// </summary>
public class SelectablePillButton : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(SelectablePillButton), string.Empty,
            propertyChanged: (bindable, _, newValue) => ((SelectablePillButton)bindable)._label.Text = (string?)newValue);

    public static readonly BindableProperty IsSelectedProperty =
        BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(SelectablePillButton), false,
            propertyChanged: (bindable, _, _) => ((SelectablePillButton)bindable).UpdateLook());

    public static readonly BindableProperty CustomTapCommandProperty =
        BindableProperty.Create(nameof(CustomTapCommand), typeof(ICommand), typeof(SelectablePillButton));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(SelectablePillButton));

    private readonly RoundedBorderView _border;
    private readonly Label _label;

    public SelectablePillButton()
    {
        _label = new Label
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            InputTransparent = true,
        };
        // The stroke thickness stays 1 in both states; UpdateLook changes only the stroke colour,
        // while the dash offset and dash array come from the style once.
        _border = new RoundedBorderView
        {
            Padding = new Thickness(16, 8),
            StrokeThickness = 1,
            StrokeDashOffset = Styles.SelectablePillButton.StrokeDashOffset,
            StrokeDashArray = Styles.SelectablePillButton.StrokeDashArray,
            Content = _label,
        };
        Content = _border;

        var tap = new TapGestureRecognizer();
        // Binding to CustomTapCommand means a later change of the command reaches the recognizer
        // without this view doing anything.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(CustomTapCommand), source: this));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
        // On one tap the recognizer runs the bound command and also raises Tapped, so this handler
        // must not toggle when a command is present.
        tap.Tapped += (_, _) =>
        {
            // Only the presence of a command is checked, not its CanExecute, so a command that
            // refuses to run still blocks the toggle.
            if (CustomTapCommand is null)
            {
                IsSelected = !IsSelected;
            }
        };
        GestureRecognizers.Add(tap);

        // Runs once because the default false raises no IsSelected change; otherwise the pill
        // would start unstyled.
        UpdateLook();
    }

    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public ICommand? CustomTapCommand
    {
        get => (ICommand?)GetValue(CustomTapCommandProperty);
        set => SetValue(CustomTapCommandProperty, value);
    }

    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    private void UpdateLook()
    {
        var style = Styles.SelectablePillButton;
        _border.BackgroundColor = IsSelected ? style.SelectedBackgroundColor : style.UnselectedBackgroundColor;
        _border.Stroke = IsSelected ? style.SelectedBorderColor : style.UnselectedBorderColor;
        _label.Style = IsSelected ? style.SelectedTextStyle : style.UnselectedTextStyle;
        _label.TextColor = IsSelected ? style.SelectedTextColor : style.UnselectedTextColor;
    }
}
