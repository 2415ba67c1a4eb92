/*
 * Wraps a TintableImage whose Source, TintColor and Margin follow this view's Source, IconColor
 * and IconMargin. Taps go to Command through a TapGestureRecognizer bound to Command and
 * CommandParameter. Later changes to the three appearance properties are copied into the image by
 * their propertyChanged callbacks.
 */
using System.Windows.Input;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// An image tinted with IconColor inside IconMargin; a tap runs Command with CommandParameter.
/// Unless told otherwise it is the close button: the cross icon with the close button's colour
/// and margin.
/// </summary>
public class TintedImageButton : ContentView
{
    /// <summary>
    /// defaultValueCreator runs for each button, so each one gets its own default value; a created
    /// default raises no change callback.
    /// </summary>
    public static readonly BindableProperty SourceProperty =
        BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(TintedImageButton),
            defaultValueCreator: _ => (ImageSource)SvgPaths.LightCrossIcon,
            propertyChanged: (bindable, _, newValue) => ((TintedImageButton)bindable)._image.Source = (ImageSource?)newValue);

    public static readonly BindableProperty IconColorProperty =
        BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(TintedImageButton),
            defaultValueCreator: _ => Styles.CloseImageButton.IconColor,
            propertyChanged: (bindable, _, newValue) => ((TintedImageButton)bindable)._image.TintColor = (Color?)newValue);

    public static readonly BindableProperty IconMarginProperty =
        BindableProperty.Create(nameof(IconMargin), typeof(Thickness), typeof(TintedImageButton),
            defaultValueCreator: _ => Styles.CloseImageButton.IconMargin,
            propertyChanged: (bindable, _, newValue) => ((TintedImageButton)bindable)._image.Margin = (Thickness)newValue);

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TintedImageButton));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TintedImageButton));

    private readonly TintableImage _image;

    public TintedImageButton()
    {
        // Reading the properties here returns the created defaults, which the change callbacks
        // never deliver, so the image starts with the cross icon, the close colour and the close
        // margin.
        _image = new TintableImage
        {
            InputTransparent = true,
            Source = Source,
            TintColor = IconColor,
            Margin = IconMargin,
        };
        Content = _image;

        // The recognizer is kept in a public property; a handler added to its Tapped event runs on
        // the same taps as the bound Command.
        TapGestureRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
        TapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
        GestureRecognizers.Add(TapGestureRecognizer);
    }

    /// <summary>
    /// The button's tap, for whoever wants to follow the taps themselves.
    /// </summary>
    public TapGestureRecognizer TapGestureRecognizer { get; }

    public ImageSource? Source
    {
        get => (ImageSource?)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public Color? IconColor
    {
        get => (Color?)GetValue(IconColorProperty);
        set => SetValue(IconColorProperty, value);
    }

    public Thickness IconMargin
    {
        get => (Thickness)GetValue(IconMarginProperty);
        set => SetValue(IconMarginProperty, value);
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
}
