/*
 * Lays out the ordering master page: a favourites strip, recommended products, the online menus
 * and a search control. Its data and ICommand values come in through bindable properties. Only
 * Favourites and IsSearchMode run code when they change: the first shows or hides the favourites
 * container with a fade-in, and the second cross-fades between the menus view and the search
 * control. The constructor attaches the loaders that build the favourite cards, and
 * TryScrollToSelectedBrand lets the owning page scroll the menus to one brand's view.
 */
using System.Windows.Input;

using BusinessLogic.Core.Interfaces;

using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.OrderingModule.DesignModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;

using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Collections.Concurrent;

using static MITAREL.Core.Abstractions.MitarelCoreStatics;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

#pragma warning disable CS0618 // Type or member is obsolete



public partial class MasterPageContent : ContentView
{
    /// <summary>
    /// Every new value runs OnFavoritesChanged, null included. MAUI raises the callback only when
    /// the stored value changes, so changing the items of the same collection instance does not
    /// trigger it; only assigning a different instance does.
    /// </summary>
    public static readonly BindableProperty FavouritesProperty = BindableProperty.Create(
        nameof(Favourites),
        typeof(IEnumerable<INorratecCartItem>), typeof(MasterPageContent),
        defaultValue: default(IEnumerable<INorratecCartItem>),
        propertyChanged: (bindable, oldValue, newValue) => ((MasterPageContent)bindable).OnFavoritesChanged());

    public IEnumerable<INorratecCartItem> Favourites
    {
        get => (IEnumerable<INorratecCartItem>)GetValue(FavouritesProperty);
        set => SetValue(FavouritesProperty, value);
    }

    /// <summary>
    /// This has no change callback, so setting it runs no code in this class. The same holds for
    /// the two menu list properties below.
    /// </summary>
    public static readonly BindableProperty RecommendedProductsProperty = BindableProperty.Create(
        nameof(RecommendedProducts),
        typeof(RecommendedProductsDesignModel), typeof(MasterPageContent),
        defaultValue: default(RecommendedProductsDesignModel));

    public RecommendedProductsDesignModel RecommendedProducts
    {
        get => (RecommendedProductsDesignModel)GetValue(RecommendedProductsProperty);
        set => SetValue(RecommendedProductsProperty, value);
    }

    public static readonly BindableProperty OnlineMenusProperty = BindableProperty.Create(
        nameof(OnlineMenus),
        typeof(ConcurrentObservableList<OnlineMenuModel>), typeof(MasterPageContent),
        defaultValue: default(ConcurrentObservableList<OnlineMenuModel>));

    public ConcurrentObservableList<OnlineMenuModel> OnlineMenus
    {
        get => (ConcurrentObservableList<OnlineMenuModel>)GetValue(OnlineMenusProperty);
        set => SetValue(OnlineMenusProperty, value);
    }

    public static readonly BindableProperty OnlineMenuGroupsProperty = BindableProperty.Create(
        nameof(OnlineMenuGroups),
        typeof(ConcurrentObservableList<OnlineMenuGroupModel>), typeof(MasterPageContent),
        defaultValue: default(ConcurrentObservableList<OnlineMenuGroupModel>));

    public ConcurrentObservableList<OnlineMenuGroupModel> OnlineMenuGroups
    {
        get => (ConcurrentObservableList<OnlineMenuGroupModel>)GetValue(OnlineMenuGroupsProperty);
        set => SetValue(OnlineMenuGroupsProperty, value);
    }

    /// <summary>
    /// This command and the other command properties below are only stored here; nothing in this
    /// class executes them.
    /// </summary>
    public static readonly BindableProperty ShowMenuItemCommandProperty = BindableProperty.Create(
        nameof(ShowMenuItemCommand),
        typeof(ICommand), typeof(MasterPageContent),
        defaultValue: default(ICommand));

    public ICommand ShowMenuItemCommand
    {
        get => (ICommand)GetValue(ShowMenuItemCommandProperty);
        set => SetValue(ShowMenuItemCommandProperty, value);
    }

    public static readonly BindableProperty ShowRecommendedProductsCommandProperty = BindableProperty.Create(
        nameof(ShowRecommendedProductsCommand),
        typeof(ICommand), typeof(MasterPageContent),
        defaultValue: default(ICommand));

    public ICommand ShowRecommendedProductsCommand
    {
        get => (ICommand)GetValue(ShowRecommendedProductsCommandProperty);
        set => SetValue(ShowRecommendedProductsCommandProperty, value);
    }

    public static readonly BindableProperty RegularOnlineMenuCategoryTappedCommandProperty = BindableProperty.Create(
        nameof(RegularOnlineMenuCategoryTappedCommand),
        typeof(ICommand), typeof(MasterPageContent),
        defaultValue: default(ICommand));

    public ICommand RegularOnlineMenuCategoryTappedCommand
    {
        get => (ICommand)GetValue(RegularOnlineMenuCategoryTappedCommandProperty);
        set => SetValue(RegularOnlineMenuCategoryTappedCommandProperty, value);
    }

    public static readonly BindableProperty RegularOnlineMenuSeeAllCommandProperty = BindableProperty.Create(
        nameof(RegularOnlineMenuSeeAllCommand),
        typeof(ICommand), typeof(MasterPageContent),
        defaultValue: default(ICommand));

    public ICommand RegularOnlineMenuSeeAllCommand
    {
        get => (ICommand)GetValue(RegularOnlineMenuSeeAllCommandProperty);
        set => SetValue(RegularOnlineMenuSeeAllCommandProperty, value);
    }

    public static readonly BindableProperty VirtualOnlineMenuPageSelectedCommandProperty = BindableProperty.Create(
        nameof(VirtualOnlineMenuPageSelectedCommand),
        typeof(ICommand), typeof(MasterPageContent),
        defaultValue: default(ICommand));

    public ICommand VirtualOnlineMenuPageSelectedCommand
    {
        get => (ICommand)GetValue(VirtualOnlineMenuPageSelectedCommandProperty);
        set => SetValue(VirtualOnlineMenuPageSelectedCommandProperty, value);
    }

    public static readonly BindableProperty VirtualOnlineMenuSeeAllButtonCommandProperty = BindableProperty.Create(
        nameof(VirtualOnlineMenuSeeAllButtonCommand),
        typeof(ICommand), typeof(MasterPageContent),
        defaultValue: default(ICommand));

    public ICommand VirtualOnlineMenuSeeAllButtonCommand
    {
        get => (ICommand)GetValue(VirtualOnlineMenuSeeAllButtonCommandProperty);
        set => SetValue(VirtualOnlineMenuSeeAllButtonCommandProperty, value);
    }

    /// <summary>
    /// The default is false, and the callback fires only on a real change. No animation runs until
    /// the first switch, so each view keeps its initial visibility and opacity until then.
    /// </summary>
    public static readonly BindableProperty IsSearchModeProperty = BindableProperty.Create(
        nameof(IsSearchMode),
        typeof(bool), typeof(MasterPageContent),
        defaultValue: default(bool),
        propertyChanged: (bindable, oldValue, newValue) => ((MasterPageContent)bindable).OnIsSearchModeChanged((bool)newValue));

    public bool IsSearchMode
    {
        get => (bool)GetValue(IsSearchModeProperty);
        set => SetValue(IsSearchModeProperty, value);
    }

    public MasterPageContent()
    {
        // This must run first, because it fills Resources and the named elements that the lines
        // below and the other methods use. A missing resource key or a non-DataTemplate entry
        // would throw at the casts below.
        InitializeComponent();

        // The favourites' item templates stand empty in the XAML; the cards are made by
        // LoadDataTemplate (products) and FavouriteMenuItemTemplate (menu flows).
        ((DataTemplate)Resources["FavouriteProductTemplate"]).LoadTemplate = LoadDataTemplate;
        ((DataTemplate)Resources["FavouriteMenuFlowTemplate"]).LoadTemplate = new FavouriteMenuItemTemplate().LoadDataTemplate;
    }

    /// <summary>
    /// If the lookup returns null, nothing happens. Otherwise the animated scroll is started on the
    /// application dispatcher and not awaited, so this method returns before the scroll ends.
    /// </summary>
    public void TryScrollToSelectedBrand(int? virtualBrandId)
    {
        var viewToScroll = OnlineMenusControl.GetOnlineMenuViewById(virtualBrandId);

        if (viewToScroll is not null)
        {
            AsyncHelper.FireTaskAndForget(
                () => MasterPageOnlineMenusView.ScrollToAsync(viewToScroll, ScrollToPosition.Start, animated: true),
                AsyncMode.ApplicationDispatcher);
        }
    }

    /// <summary>
    /// Both directions use the same 250 ms two-phase cross-fade under a single animation name.
    /// Committing a new animation under that name on this view aborts one still running, so a quick
    /// toggle does not leave two fades fighting over the same opacities.
    /// </summary>
    private void OnIsSearchModeChanged(bool isSearchMode)
    {
        if (isSearchMode)
        {
            new Animation
            {
                {
                    // Worked example for entering search with the menus at opacity 1 and search at
                    // 0: from 0 to 125 ms the menus fade from 1 to 0 and are then hidden while
                    // search is shown. From 125 to 250 ms search fades from 0 to 1.
                    0,
                    0.5,
                    new Animation(
                        v => MasterPageOnlineMenusView.Opacity = v,
                        MasterPageOnlineMenusView.Opacity,
                        0,
                        finished: () =>
                        {
                            // The visibility swap happens at the midpoint, when the outgoing view
                            // is fully transparent, so the two views are never visible at full
                            // opacity together.
                            MasterPageOnlineMenusView.IsVisible = false;
                            MasterPageSearchControl.IsVisible = true;
                        })
                },
                {
                    0.5,
                    1,
                    new Animation(
                        v => MasterPageSearchControl.Opacity = v,
                        MasterPageSearchControl.Opacity,
                        1)
                }
            }.Commit(this, "MasterPageToggleSearchModeAnimation", length: 250);
        }
        else
        {
            // This mirrors the search branch. Search fades out in the first 125 ms and is hidden,
            // then the menus are shown and fade back to 1. The hidden view keeps opacity 0, which
            // is the start value for its next fade-in.
            new Animation
            {
                {
                    0,
                    0.5,
                    new Animation(
                        v => MasterPageSearchControl.Opacity = v,
                        MasterPageSearchControl.Opacity,
                        0,
                        finished: () =>
                        {
                            MasterPageSearchControl.IsVisible = false;
                            MasterPageOnlineMenusView.IsVisible = true;
                        })
                },
                {
                    0.5,
                    1,
                    new Animation(
                        v => MasterPageOnlineMenusView.Opacity = v,
                        MasterPageOnlineMenusView.Opacity,
                        1)
                }
            }.Commit(this, "MasterPageToggleSearchModeAnimation", length: 250);
        }
    }

    /// <summary>
    /// Every assignment with items replays the fade-in from 0, even when the container is already
    /// visible.
    /// </summary>
    private void OnFavoritesChanged()
    {
        // When IsNullOrEmpty reports true, the container is hidden at once with no fade-out, and
        // no animation is started.
        if (Favourites.IsNullOrEmpty())
        {
            FavouritesContainer.IsVisible = false;
            return;
        }

        // Opacity is set to 0 before the container becomes visible, so it never appears for a
        // frame at its old opacity before the fade starts.
        FavouritesContainer.Opacity = 0;
        FavouritesContainer.IsVisible = true;

        // The fade runs from 0 to 1 over 250 ms under a fixed name. A new assignment during a
        // running fade aborts it and starts again from 0.
        new Animation(
            v => FavouritesContainer.Opacity = v,
            0,
            1).Commit(this, "FavoritesAnimationName", length: 250);
    }
}
