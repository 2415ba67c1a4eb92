/*
 * Builds each pill variant from the PillButtonStyle passed to the protected constructor, which
 * reads it once into a Label and a Border. A
 * BorderViewZoomingOutWithShadowAnimationPressedBehavior on the Border handles the press, with
 * Command and CommandParameter bound from this view. OnPropertyChanged watches IsEnabled and dims
 * the Border.
 */
using System.Windows.Input;
using SolbeLio.Maui.CoreModule.Behaviors;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// A pill button drawn from one PillButtonStyle (background, shape, height, border, text style and
/// colour); a press runs the border's pressed animation and then Command with CommandParameter.
/// A disabled button is dimmed.
/// </summary>
public abstract class StyledPillButton : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(StyledPillButton), string.Empty,
            propertyChanged: (bindable, _, newValue) => ((StyledPillButton)bindable)._label.Text = (string?)newValue);

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(StyledPillButton));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(StyledPillButton));

    private readonly Border _border;
    private readonly Label _label;

    protected StyledPillButton(Styles.PillButtonStyle style)
    {
        // Text longer than one line is cut with a trailing ellipsis, and the label sits 24 units
        // in from each side of the pill.
        _label = new Label
        {
            Style = style.TextStyle,
            TextColor = style.TextColor,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            LineBreakMode = LineBreakMode.TailTruncation,
            MaxLines = 1,
            Margin = new Thickness(24, 0),
        };
        _border = new Border
        {
            BackgroundColor = style.BackgroundColor,
            Stroke = style.Border?.Color ?? Microsoft.Maui.Graphics.Colors.Transparent,
            StrokeThickness = style.Border?.Thickness ?? 0,
            StrokeShape = style.ButtonShape,
            HeightRequest = style.ButtonHeight,
            Content = _label,
        };

        var pressedBehavior = new BorderViewZoomingOutWithShadowAnimationPressedBehavior();
        // Bindings with source: this pass later changes of the button's Command and
        // CommandParameter on to the behavior.
        pressedBehavior.SetBinding(CommunityToolkit.Maui.Behaviors.TouchBehavior.CommandProperty, new Binding(nameof(Command), source: this));
        pressedBehavior.SetBinding(AnimatedTouchBehavior.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
        _border.Behaviors.Add(pressedBehavior);

        Content = _border;
    }

    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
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

    protected override void OnPropertyChanged(string? propertyName = null)
    {
        // The base call comes first so the rest of the property-change handling runs before the
        // opacity is adjusted.
        base.OnPropertyChanged(propertyName);

        if (propertyName == IsEnabledProperty.PropertyName)
        {
            // Disabled gives Opacity 0.3 and enabled gives 1; this happens only when IsEnabled
            // changes, and since the default is true a new button starts undimmed.
            _border.Opacity = IsEnabled ? 1 : 0.3;
        }
    }
}
