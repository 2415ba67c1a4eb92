/*
 * Defines a reusable card view whose image, colour, command, command parameter and new-item flag
 * are bindable properties, so pages can set them in code or bind them from XAML; the constructor
 * builds the visual tree from the paired markup.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace SolbeLio.Maui.CoreModule.Components.Cards;

public partial class SmallCard : ContentView
{
    /// <summary>
    /// Each field comes from the shared helper, given a lambda that selects the matching property
    /// below, tying the bindable property to that property's name and type.
    /// </summary>
    public static readonly BindableProperty TitleImageProperty = BindablePropertyExtensions.CreateBindableProperty<SmallCard, Uri?>(view => view.TitleImage!);
    public static readonly BindableProperty ColorProperty = BindablePropertyExtensions.CreateBindableProperty<SmallCard, Color>(view => view.Color!);
    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<SmallCard, ICommand>(view => view.Command!);
    public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<SmallCard, object?>(view => view.CommandParameter);
    public static readonly BindableProperty IsNewProperty = BindablePropertyExtensions.CreateBindableProperty<SmallCard, bool>(view => view.IsNew);

    public Uri? TitleImage
    {
        // Accessors only go through GetValue and SetValue, so bound and directly assigned values
        // share one store.
        get => (Uri)GetValue(TitleImageProperty);
        set => SetValue(TitleImageProperty, value);
    }

    public Color Color
    {
        get => (Color)GetValue(ColorProperty);
        set => SetValue(ColorProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public bool IsNew
    {
        get => (bool)GetValue(IsNewProperty);
        set => SetValue(IsNewProperty, value);
    }

    /// <summary>
    /// InitializeComponent builds the card's visual tree from its XAML markup.
    /// </summary>
    public SmallCard() => InitializeComponent();
}
