/*
 * A menu category tile whose title, image address, command and command parameter are bindable
 * properties, so a host can set or bind each one.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class MasterPageOnlineMenuCategoryTile : ContentView
{
    public static readonly BindableProperty TitleProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageOnlineMenuCategoryTile, string>(view => view.Title);

    public static readonly BindableProperty ImageUrlProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageOnlineMenuCategoryTile, Uri>(view => view.ImageUrl);

    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageOnlineMenuCategoryTile, ICommand>(view => view.Command);

    /// <summary>
    /// Typed as object so any value, null included, goes to the command unchanged.
    /// </summary>
    public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<MasterPageOnlineMenuCategoryTile, object>(view => view.CommandParameter);

    public MasterPageOnlineMenuCategoryTile()
    {
        // Builds the tile's content from its XAML; the static bindable properties already exist
        // before this runs.
        InitializeComponent();
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public Uri ImageUrl
    {
        // The getter only casts the stored value; it does no conversion of its own.
        get => (Uri)GetValue(ImageUrlProperty);
        set => SetValue(ImageUrlProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }
}
