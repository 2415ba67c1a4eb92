/*
 * Shows a bound list of online menus either as the pages of one regular menu or as one block per
 * virtual brand, and exposes four bindable commands that default to two-way binding. Each time the
 * bound list is replaced with a non-null value, or changes in place, the view fades out, rebinds
 * whichever stack layout fits the data, and fades back in. GetOnlineMenuViewById lets callers find
 * the element rendered for a given virtual brand.
 */
using System.Collections;
using MITAREL.Core.Collections.Concurrent;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using System.Windows.Input;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class OnlineMenuComponent : ContentView
{
    /// <summary>
    /// The first callback ignores a null value, which keeps SetItemsSource, which dereferences
    /// OnlineMenus with a null-forgiving operator, from running on a cleared binding; the second
    /// callback has no such check.
    /// </summary>
    public static readonly BindableProperty OnlineMenusProperty = BindablePropertyExtensions.CreateCollectionBindableProperty<OnlineMenuComponent, ConcurrentObservableList<OnlineMenuModel>>(
        nameof(OnlineMenus),
        default,
        BindingMode.TwoWay,
        default,
        // A collection already filled when bound (the page made after the menus loaded) is shown too.
        (tuple) => { if (tuple.NewValue is not null) tuple.View.OnOnlineMenusCollectionChanged(); },
        (tuple) => tuple.Item1.OnOnlineMenusCollectionChanged(),
        default,
        default,
        default);
    public ConcurrentObservableList<OnlineMenuModel>? OnlineMenus
    {
        get => (ConcurrentObservableList<OnlineMenuModel>?)GetValue(OnlineMenusProperty);
        set => SetValue(OnlineMenusProperty, value);
    }

    public static readonly BindableProperty RegularOnlineMenuCategoryTappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<OnlineMenuComponent, ICommand?>(
        propertyName: nameof(RegularOnlineMenuCategoryTappedCommand),
        defaultValue: default,
        defaultBindingMode: BindingMode.TwoWay,
        validateValue: default,
        propertyChanging: default,
        propertyChanged: default,
        coerceValue: default,
        defaultValueCreator: default);
    public ICommand? RegularOnlineMenuCategoryTappedCommand
    {
        get => (ICommand?)GetValue(RegularOnlineMenuCategoryTappedCommandProperty);
        set => SetValue(RegularOnlineMenuCategoryTappedCommandProperty, value);
    }

    public static readonly BindableProperty RegularOnlineMenuSeeAllCommandProperty = BindablePropertyExtensions.CreateBindableProperty<OnlineMenuComponent, ICommand?>(
        propertyName: nameof(RegularOnlineMenuSeeAllCommand),
        defaultValue: default,
        defaultBindingMode: BindingMode.TwoWay,
        validateValue: default,
        propertyChanging: default,
        propertyChanged: default,
        coerceValue: default,
        defaultValueCreator: default);
    public ICommand? RegularOnlineMenuSeeAllCommand
    {
        get => (ICommand?)GetValue(RegularOnlineMenuSeeAllCommandProperty);
        set => SetValue(RegularOnlineMenuSeeAllCommandProperty, value);
    }

    public static readonly BindableProperty VirtualOnlineMenuPageSelectedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<OnlineMenuComponent, ICommand?>(
        propertyName: nameof(VirtualOnlineMenuPageSelectedCommand),
        defaultValue: default,
        defaultBindingMode: BindingMode.TwoWay,
        validateValue: default,
        propertyChanging: default,
        propertyChanged: default,
        coerceValue: default,
        defaultValueCreator: default);
    public ICommand? VirtualOnlineMenuPageSelectedCommand
    {
        get => (ICommand?)GetValue(VirtualOnlineMenuPageSelectedCommandProperty);
        set => SetValue(VirtualOnlineMenuPageSelectedCommandProperty, value);
    }

    public static readonly BindableProperty VirtualOnlineMenuSeeAllButtonCommandProperty = BindablePropertyExtensions.CreateBindableProperty<OnlineMenuComponent, ICommand?>(
        propertyName: nameof(VirtualOnlineMenuSeeAllButtonCommand),
        defaultValue: default,
        defaultBindingMode: BindingMode.TwoWay,
        validateValue: default,
        propertyChanging: default,
        propertyChanged: default,
        coerceValue: default,
        defaultValueCreator: default);
    public ICommand? VirtualOnlineMenuSeeAllButtonCommand
    {
        get => (ICommand?)GetValue(VirtualOnlineMenuSeeAllButtonCommandProperty);
        set => SetValue(VirtualOnlineMenuSeeAllButtonCommandProperty, value);
    }

	public OnlineMenuComponent()
	{
		InitializeComponent();
	}

    /// <summary>
    /// Only the virtual-brand layout is searched, matching each child's bound model by
    /// VirtualBrandId, with null returned if none matches. Cast throws if any logical child is not
    /// a VisualElement.
    /// </summary>
    public VisualElement? GetOnlineMenuViewById(int? virtualBrandId) => VirtualBrandsMenusStackLayout.LogicalChildren.Cast<VisualElement>().FirstOrDefault(x => x.BindingContext is VirtualBrandOnlineMenuModel model && model.VirtualBrandId == virtualBrandId);

    /// <summary>
    /// Every call restarts the whole fade from the opacity the view has at that moment.
    /// </summary>
    private void OnOnlineMenusCollectionChanged()
    {
        // A 600 ms run at 16 ms steps: 0–200 ms fades out and then swaps the source, 200–400 ms
        // holds at 0, and 400–600 ms fades back in.
        var animation = new Animation();
        // The source is swapped only once this fade reaches 0, so the old items are never seen
        // being replaced.
        animation.Add(0, 0.33, new Animation(v => Opacity = v, Opacity, 0, finished: SetItemsSource));
        animation.Add(0.67, 1, new Animation(v => Opacity = v, Opacity, 1));
        animation.Commit(this, "OnlineMenuCollectionChangedAnimation", 16, 600);
    }

    private void SetItemsSource()
    {
        // Only one layout is visible at a time. The regular branch binds the pages of a single
        // menu, while the virtual branch binds the menu models themselves, one item per brand.
        if (OnlineMenus!.ContainsRegularOnlineMenuOnly())
        {
            RegularOnlineMenusStackLayout.IsVisible = true;
            VirtualBrandsMenusStackLayout.IsVisible = false;
            BindableLayout.SetItemsSource(RegularOnlineMenusStackLayout, GetPagesFromRegularOnlineMenu(OnlineMenus!));
        }
        else
        {
            RegularOnlineMenusStackLayout.IsVisible = false;
            VirtualBrandsMenusStackLayout.IsVisible = true;
            BindableLayout.SetItemsSource(VirtualBrandsMenusStackLayout, OnlineMenus);
        }
    }

    /// <summary>
    /// Only the first non-virtual menu counts. With none, or with null pages, an empty sequence is
    /// returned, so the layout is emptied rather than given null.
    /// </summary>
    private static IEnumerable<OnlineMenuPageModel> GetPagesFromRegularOnlineMenu(IEnumerable<OnlineMenuModel> onlineMenus)
        => onlineMenus.FirstOrDefault(onlineMenu => onlineMenu is not VirtualBrandOnlineMenuModel)?.Pages ?? Enumerable.Empty<OnlineMenuPageModel>();
}
