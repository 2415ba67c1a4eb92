/*
 * Builds a round button from a Border that holds an Image. UpdateSize keeps width, height and
 * corner radius in step with ButtonHeight, and UpdateIcon picks the SVG source and the background
 * from IconType. Presses are handled by the pressed-animation behavior on the Border, whose
 * Command and CommandParameter are bound to this view's own properties, so setting them on the
 * button wires the action. Both update methods run once in the constructor, because
 * property-changed callbacks fire only on changes and the defaults (Add, 32) would otherwise never
 * be applied.
 */
using System.Windows.Input;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Behaviors;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// A round button ButtonHeight across showing the icon of IconType; a tap (with the pressed
/// animation of the app's borders) runs Command with CommandParameter. The inverted add button
/// takes the alternative background of the style.
/// </summary>
public class CircleIconButton : ContentView
{
    public static readonly BindableProperty IconTypeProperty =
        BindableProperty.Create(nameof(IconType), typeof(CircleIconButtonType), typeof(CircleIconButton), CircleIconButtonType.Add,
            propertyChanged: (bindable, _, _) => ((CircleIconButton)bindable).UpdateIcon());

    public static readonly BindableProperty ButtonHeightProperty =
        BindableProperty.Create(nameof(ButtonHeight), typeof(double), typeof(CircleIconButton), 32d,
            propertyChanged: (bindable, _, _) => ((CircleIconButton)bindable).UpdateSize());

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CircleIconButton));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CircleIconButton));

    private readonly Border _border;
    private readonly Image _icon;

    public CircleIconButton()
    {
        // InputTransparent keeps the icon from taking touches, so they reach the Border and the
        // behavior attached to it.
        _icon = new Image { InputTransparent = true };
        _border = new Border
        {
            StrokeThickness = 0,
            Shadow = Styles.CircleIconButton.ShadowStyle,
            Content = _icon,
        };

        var pressedBehavior = new BorderViewZoomingOutWithShadowAnimationPressedBehavior();
        // Bindings with source: this pass later changes of the button's Command and
        // CommandParameter on to the behavior, instead of copying the values they have now.
        pressedBehavior.SetBinding(TouchBehavior.CommandProperty, new Binding(nameof(Command), source: this));
        pressedBehavior.SetBinding(AnimatedTouchBehavior.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
        _border.Behaviors.Add(pressedBehavior);

        Content = _border;
        // Called only after _border and _icon exist, since both methods write to them.
        UpdateSize();
        UpdateIcon();
    }

    public CircleIconButtonType IconType
    {
        get => (CircleIconButtonType)GetValue(IconTypeProperty);
        set => SetValue(IconTypeProperty, value);
    }

    public double ButtonHeight
    {
        get => (double)GetValue(ButtonHeightProperty);
        set => SetValue(ButtonHeightProperty, value);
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

    private void UpdateSize()
    {
        _border.WidthRequest = ButtonHeight;
        _border.HeightRequest = ButtonHeight;
        // Half the height as corner radius turns the rounded rectangle into a circle; for example,
        // ButtonHeight 32 gives width 32, height 32 and radius 16.
        _border.StrokeShape = new RoundRectangle { CornerRadius = ButtonHeight / 2 };
    }

    private void UpdateIcon()
    {
        // Setting IconType to a value outside the six listed cases throws NotSupportedException
        // from the change callback.
        _icon.Source = IconType switch
        {
            CircleIconButtonType.Bin => SvgPaths.CircleIconButtonBin,
            CircleIconButtonType.Add => SvgPaths.CircleIconButtonAdd,
            CircleIconButtonType.Fav => SvgPaths.CircleIconButtonFav,
            CircleIconButtonType.Remove => SvgPaths.CircleIconButtonRemove,
            CircleIconButtonType.InvertedAdd => SvgPaths.InvertedCircleIconButtonAdd,
            CircleIconButtonType.Edit => SvgPaths.EditPasswordIcon,
            _ => throw new NotSupportedException($"{nameof(CircleIconButtonType)} {IconType} is not supported")
        };
        // Only InvertedAdd takes the alternative background; every other icon type shares the
        // regular one.
        _border.BackgroundColor = IconType == CircleIconButtonType.InvertedAdd
            ? Styles.CircleIconButton.AlternativeBackgroundColor
            : Styles.CircleIconButton.BackgroundColor;
    }
}
