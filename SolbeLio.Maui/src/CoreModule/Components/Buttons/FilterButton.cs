/*
 * Draws a chip as a RoundedBorderView holding a Label, and sends taps through one
 * TapGestureRecognizer to OnTapped. OnTapped either hands the tap to Command or toggles IsSelected
 * itself. Any change of IsSelected, from a tap or from a binding, reaches UpdateLook, which swaps
 * the background, text colour and text style. UpdateLook also runs once in the constructor,
 * because the default false raises no change.
 */
using System.Windows.Input;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// A filter chip with Text, drawn selected or unselected after IsSelected (Styles.FilterButton). A
/// tap runs Command (with CommandParameter) when one is set; otherwise it flips IsSelected, which is two-way so the filter
/// reaches whoever binds it.
/// </summary>
public class FilterButton : ContentView
{
    /// <summary>
    /// The label gets Text only through this callback, so each later change of Text is copied into
    /// it.
    /// </summary>
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(FilterButton), string.Empty,
            propertyChanged: (bindable, _, newValue) => ((FilterButton)bindable)._label.Text = (string?)newValue);

    /// <summary>
    /// The default mode is TwoWay, so a toggle made in OnTapped is written back to a bound source
    /// even when the binding states no mode.
    /// </summary>
    public static readonly BindableProperty IsSelectedProperty =
        BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(FilterButton), false, BindingMode.TwoWay,
            propertyChanged: (bindable, _, _) => ((FilterButton)bindable).UpdateLook());

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(FilterButton));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(FilterButton));

    private readonly RoundedBorderView _border;
    private readonly Label _label;

    public FilterButton()
    {
        _label = new Label
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            InputTransparent = true,
        };
        _border = new RoundedBorderView
        {
            HeightRequest = Styles.FilterButton.ButtonHeight,
            Padding = new Thickness(16, 0),
            StrokeThickness = 0,
            Content = _label,
        };
        Content = _border;

        // The recognizer is on the whole view; the label is InputTransparent, so it does not take
        // the tap away.
        GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });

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

    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    private void OnTapped()
    {
        // When a Command is set, the chip never toggles itself; a command whose CanExecute returns
        // false makes the tap do nothing at all.
        if (Command is not null)
        {
            if (Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
            return;
        }

        // Reached only with no Command; the change fires UpdateLook and, through TwoWay, updates
        // the bound source.
        IsSelected = !IsSelected;
    }

    private void UpdateLook()
    {
        var style = Styles.FilterButton;
        _border.BackgroundColor = IsSelected ? style.SelectedBackgroundColor : style.UnselectedBackgroundColor;
        _label.TextColor = IsSelected ? style.SelectedTextColor : style.UnselectedTextColor;
        _label.Style = IsSelected ? style.SelectedTextStyle : style.UnselectedTextStyle;
    }
}
