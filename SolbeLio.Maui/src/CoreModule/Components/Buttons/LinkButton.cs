/*
 * Shows Text in a Label coloured from Styles.LinkButton and styled by ButtonSize. Taps go to
 * Command through a TapGestureRecognizer that is bound to this view's Command and
 * CommandParameter. The view has no tap handler of its own; the recognizer runs the command.
 */
using System.Windows.Input;
using SolbeLio.CoreModule.Enums;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// A text link in the link colour: small or large text by ButtonSize; a tap runs Command with
/// CommandParameter.
/// </summary>
public class LinkButton : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(LinkButton), string.Empty,
            propertyChanged: (bindable, _, newValue) => ((LinkButton)bindable)._label.Text = (string?)newValue);

    public static readonly BindableProperty ButtonSizeProperty =
        BindableProperty.Create(nameof(ButtonSize), typeof(LinkButtonSize), typeof(LinkButton), LinkButtonSize.Large,
            propertyChanged: (bindable, _, _) => ((LinkButton)bindable).UpdateTextStyle());

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(LinkButton));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(LinkButton));

    private readonly Label _label;

    public LinkButton()
    {
        _label = new Label
        {
            TextColor = Styles.LinkButton.TextColor,
            VerticalTextAlignment = TextAlignment.Center,
            InputTransparent = true,
        };
        // Applied here because the default Large raises no change callback; without this call the
        // label would have no text style until ButtonSize changed.
        UpdateTextStyle();
        Content = _label;

        var tap = new TapGestureRecognizer();
        // With source: this, later changes to the button's Command and CommandParameter reach the
        // recognizer.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
        GestureRecognizers.Add(tap);
    }

    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public LinkButtonSize ButtonSize
    {
        get => (LinkButtonSize)GetValue(ButtonSizeProperty);
        set => SetValue(ButtonSizeProperty, value);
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

    private void UpdateTextStyle()
    {
        // Every ButtonSize other than Small, including values outside the enum, gets the large
        // text style.
        _label.Style = ButtonSize == LinkButtonSize.Small
            ? Styles.LinkButton.LinkSmallTextStyle
            : Styles.LinkButton.LinkLargeTextStyle;
    }
}
