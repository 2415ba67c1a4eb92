/*
 * A MAUI content view that exposes a menu page model and two tap commands as bindable properties,
 * so a parent page can bind them and the view's markup can read them. Each is registered two-way
 * with a null default.
 */
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class RegularOnlineMenuPageContainer : ContentView
{
    public RegularOnlineMenuPageContainer()
    {
        // Loads the view's markup-defined content.
        InitializeComponent();
    }

    /// <summary>
    /// Defaults to null, so Page stays null until a binding or setter supplies a model.
    /// </summary>
    public static readonly BindableProperty PageProperty =
        NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions
            .CreateBindableProperty<RegularOnlineMenuPageContainer, OnlineMenuPageModel>(nameof(Page), null, BindingMode.TwoWay)!;

    public OnlineMenuPageModel Page
    {
        // The cast of an unset value yields null rather than throwing, since the model is a
        // reference type.
        get => (OnlineMenuPageModel)GetValue(PageProperty);
        set => SetValue(PageProperty, value);
    }

    /// <summary>
    /// Also null by default, so there is no category tap handler until one is bound.
    /// </summary>
    public static readonly BindableProperty CategoryTappedCommandProperty =
        NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions
            .CreateBindableProperty<RegularOnlineMenuPageContainer, System.Windows.Input.ICommand>(nameof(CategoryTappedCommand), null, BindingMode.TwoWay)!;

    public System.Windows.Input.ICommand CategoryTappedCommand
    {
        get => (System.Windows.Input.ICommand)GetValue(CategoryTappedCommandProperty);
        set => SetValue(CategoryTappedCommandProperty, value);
    }

    public static readonly BindableProperty SeeAllTappedCommandProperty =
        NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions
            .CreateBindableProperty<RegularOnlineMenuPageContainer, System.Windows.Input.ICommand>(nameof(SeeAllTappedCommand), null, BindingMode.TwoWay)!;

    public System.Windows.Input.ICommand SeeAllTappedCommand
    {
        get => (System.Windows.Input.ICommand)GetValue(SeeAllTappedCommandProperty);
        set => SetValue(SeeAllTappedCommandProperty, value);
    }

    /// <summary>
    /// Horizontal 5 and vertical 4, i.e. left and right 5, top and bottom 4. Get-only and not
    /// bindable, so it stays fixed per instance.
    /// </summary>
    public Thickness PageTilePadding { get; } = new(5, 4);
}
