/*
 * Exposes a promotion tile's title, description, image URI, command and command parameter as
 * bindable properties. Each one is made by CreateBindableProperty from a lambda that names its
 * property, and InitializeComponent builds the tile from the XAML.
 */
using System.Windows.Input;
using static NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;

namespace SolbeLio.Maui.HomeModule.Components.Promotion;

/// <summary>
/// A promotion of the home page: its list image over its title and description; a tap runs
/// Command with CommandParameter.
/// </summary>
public partial class PromotionTile : ContentView
{
    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    public Uri Image
    {
        get => (Uri)GetValue(ImageProperty);
        set => SetValue(ImageProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    /// <summary>
    /// Typed object, so any value, including null, can be stored here.
    /// </summary>
    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// Static fields are initialized in declaration order before any instance exists. Declaring
    /// them below the properties that read them therefore does no harm.
    /// </summary>
    public static readonly BindableProperty TitleProperty = CreateBindableProperty<PromotionTile, string>(view => view.Title);

    public static readonly BindableProperty DescriptionProperty = CreateBindableProperty<PromotionTile, string>(view => view.Description);

    public static readonly BindableProperty ImageProperty = CreateBindableProperty<PromotionTile, Uri>(view => view.Image);

    public static readonly BindableProperty CommandProperty = CreateBindableProperty<PromotionTile, ICommand>(view => view.Command);

    public static readonly BindableProperty CommandParameterProperty = CreateBindableProperty<PromotionTile, object>(view => view.CommandParameter);

    public PromotionTile()
    {
        InitializeComponent();
    }
}
