/*
 * Exposes an offer tile's title, description, exclusive flag, image address, and a command with
 * its parameter as bindable properties, so the XAML layout loaded by InitializeComponent and the
 * pages that host it can bind to them; none of these properties registers a change callback, so
 * the values are only stored and read back.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using static NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;

namespace SolbeLio.Maui.CoreModule.Components.Offers;

public partial class OfferTile : ContentView
{
    #region Fields and properties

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

    /// <summary>
    /// The getter casts to bool, so the registered property type must stay bool or the unboxing
    /// cast fails at read time.
    /// </summary>
    public bool IsExclusive
    {
        get => (bool)GetValue(IsExclusiveProperty);
        set => SetValue(IsExclusiveProperty, value);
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

    public object CommandParameter
    {
        // CommandParameter is stored as a plain object with no cast, so any value or null passes
        // through unchanged to whatever binds it.
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// Each property is registered from a selector on its CLR wrapper, so renaming a wrapper keeps
    /// the registration in step with it.
    /// </summary>
    public static readonly BindableProperty TitleProperty = CreateBindableProperty<OfferTile, string>(view => view.Title);

    public static readonly BindableProperty DescriptionProperty = CreateBindableProperty<OfferTile, string>(view => view.Description);

    public static readonly BindableProperty IsExclusiveProperty = CreateBindableProperty<OfferTile, bool>(view => view.IsExclusive);

    public static readonly BindableProperty ImageProperty = CreateBindableProperty<OfferTile, Uri>(view => view.Image);

    public static readonly BindableProperty CommandProperty = CreateBindableProperty<OfferTile, ICommand>(view => view.Command);

    public static readonly BindableProperty CommandParameterProperty = CreateBindableProperty<OfferTile, object>(view => view.CommandParameter);

    #endregion

    public OfferTile()
    {
        // Builds the visual tree declared in the matching XAML file; the static properties above
        // are already registered by then.
        InitializeComponent();
    }
}
