/*
 * Each CLR property is backed by a bindable property registered under the name nameof gives, so a
 * rename keeps the registered name and the CLR property equal. Hosts set the values in markup,
 * through bindings, or through the fluent setters.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.ProfileModule.Components;

/// <summary>
/// One row of the profile lists: an icon, a title and a trailing arrow (an external-link mark when
/// the row opens a page outside the app); tapping the row runs Command with CommandParameter.
/// </summary>
public partial class ProfileTabListElementComponent : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProfileTabListElementComponent, string>(nameof(Title));

    public static readonly BindableProperty IconProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProfileTabListElementComponent, string>(nameof(Icon));

    public static readonly BindableProperty IsExternalLinkProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProfileTabListElementComponent, bool>(nameof(IsExternalLink));

    /// <summary>
    /// Command has no fluent setter, so rows built in C# get it through this property or a binding.
    /// </summary>
    public static readonly BindableProperty CommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProfileTabListElementComponent, ICommand>(nameof(Command));

    /// <summary>
    /// Typed as object so any value, null included, goes along with the tap.
    /// </summary>
    public static readonly BindableProperty CommandParameterProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProfileTabListElementComponent, object>(nameof(CommandParameter));

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Icon
    {
        get => (string)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public bool IsExternalLink
    {
        get => (bool)GetValue(IsExternalLinkProperty);
        set => SetValue(IsExternalLinkProperty, value);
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

    public ProfileTabListElementComponent()
    {
        // Builds the row from its XAML; rows built in C# get their values after this, through the
        // fluent setters.
        InitializeComponent();
    }
}
