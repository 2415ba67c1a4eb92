/*
 * Code-behind for an ordering page that has a master view of brands and a details view of menu
 * groups. The constructor wires the header commands and subscribes to view-model changes. Every
 * subscription and every committed animation goes into one shared CompositeDisposable, which is
 * released in Dispose. Page-mode changes cross-fade between a shimmer loader, the menu content and
 * an empty view. State interactions slide and fade between master and details. Back navigation and
 * order resets unwind open state in the same order: details search, then master search, then the
 * details state.
 */
using CommunityToolkit.Mvvm.Input;
using ReactiveUI;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.ViewModels;
using MITAREL.Agnostics.Collections.Concurrent;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.OrderingModule.Pages;

public partial class OrderPage : SolbeLioTabPage<OrderViewModel>, INavigateBack
{
    /// <summary>
    /// Slide offset for the master/details transition. Leaving details moves it to +10 and leaving
    /// master moves it to -10, and whichever view is shown returns to 0.
    /// </summary>
    public static double ContentTranslationX => 10;

    /// <summary>
    /// Holds the view-model subscriptions and each committed animation; it is disposed only through
    /// Dispose(true).
    /// </summary>
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Makes the teardown in Dispose run only once, even if Dispose is called repeatedly.
    /// </summary>
    private bool _isDisposed;

    public OrderPage()
    {
        InitializeComponent();
        
        // Picking a group in the details header scrolls the details content and also stores the
        // group on the view model, so a later switch to Details scrolls back to that same group.
        DetailsPageHeaderControl.GroupSelectedCommand = new RelayCommand<OnlineMenuGroupModel>(group =>
        {
            DetailsPageContentView.ScrollToGroup(group);
            ViewModel.SelectedOnlineMenuGroup = group;
        });

        // Must exist before SubscribeToObservables runs, because each subscription is added to it.
        _disposable = new CompositeDisposable();

        SubscribeToObservables();

        // A brand picked in the master header goes through TryScrollToSelectedBrand, which also
        // clears the view model's selected brand.
        MasterPageHeaderControl.VirtualBrandSelectedCommand = new RelayCommand<VirtualBrandOnlineMenuModel>(OnVirtualBrandSelectedCommand);
    }

    /// <summary>
    /// Unwinds one level per call, closing the first open item in priority order. The toggles are
    /// fire-and-forget, so this returns before they complete.
    /// </summary>
    public void NavigateBack()
    {
        if (DetailsPageHeaderControl.IsSearchMode)
        {
            MitarelCoreStatics.AsyncHelper.FireTaskAndForget(DetailsPageHeaderControl.ToggleSearchAsync);
        }
        else if (MasterPageHeaderControl.IsSearchMode)
        {
            MitarelCoreStatics.AsyncHelper.FireTaskAndForget(MasterPageHeaderControl.ToggleSearchAsync);
        }
        else if (ViewModel.CurrentPageState == OrderPageState.Details)
        {
            MitarelCoreStatics.AsyncHelper.FireTaskAndForget(ViewModel.OnGoBackToMainPageCommandAsync);
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning false lets the platform handle back only when there is nothing to unwind.
        // These conditions mirror the branches of NavigateBack, so a consumed press always does
        // something.
        if (!DetailsPageHeaderControl.IsSearchMode && !MasterPageHeaderControl.IsSearchMode && ViewModel.CurrentPageState != OrderPageState.Details) return false;
        
        NavigateBack();
        return true;

    }

    private void SubscribeToObservables()
    {
        // Each state the view model requests through the interaction runs the matching transition
        // animation; the handler registration is released with the page.
        ViewModel
            .StateChange
            .RegisterHandler(interaction => ChangePageState(interaction.Input))
            .DisposeWith(_disposable);

        // The mode the view model is in already comes first: it may have reached it before this
        // page was made (an order started from another tab, its menus loaded).
        ViewModel
            .GetPropertyChangedObservable(nameof(ViewModel.PageMode))
            .Select(_ => ViewModel.PageMode)
            .StartWith(ViewModel.PageMode)
            .DistinctUntilChanged()
            .Subscribe(pageMode =>
                MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() => OnPageModeChanged(pageMode))
            )
            .DisposeWith(_disposable);

        // Any non-null brand selection triggers a scroll. Because TryScrollToSelectedBrand clears
        // the selection, the following null notification is dropped by WhereNotNull. Unlike the
        // page-mode stream, this one is not marshalled to the main thread.
        ViewModel
            .GetPropertyChangedObservable(nameof(ViewModel.SelectedVirtualBrand))
            .Select(_ => ViewModel.SelectedVirtualBrand)
            .WhereNotNull()
            .Select(selectedVirtualBrand => selectedVirtualBrand.Id)
            .Subscribe(TryScrollToSelectedBrand)
            .DisposeWith(_disposable);

        // Resets the view when the order becomes unset, or when its location changes while it is
        // set. IsSet turning true on its own does not trigger a reset.
        ViewModel.CurrentOrder
            .GetPropertyChangedObservable(nameof(ViewModel.CurrentOrder.IsSet))
            .Where(_ => !ViewModel.CurrentOrder.IsSet)
            .Merge(
                ViewModel.CurrentOrder
                    .GetPropertyChangedObservable(nameof(ViewModel.CurrentOrder.Location))
                    .Where(_ => ViewModel.CurrentOrder.IsSet)
                )
            .Subscribe(_ => ResetViewToDefault())
            .DisposeWith(_disposable);
    }

    private void OnVirtualBrandSelectedCommand(VirtualBrandOnlineMenuModel virtualBrandOnlineMenuModel)
    {
        TryScrollToSelectedBrand(virtualBrandOnlineMenuModel.VirtualBrandId);
    }

    private void OnPageModeChanged(OrderPageMode pageMode)
    {
        // Each case first makes its target visible so the fade-in can be seen. Over 250 ms at 16
        // ms ticks, the other two views fade out during the first half and the target fades in
        // during the second half. Reusing the name "PageModeChangedAnimation" on this page makes a
        // new mode replace a transition that is still running.
        switch (pageMode)
        {
            case OrderPageMode.Loading:
                MenuShimmerLoader.IsVisible = true;

                new Animation
                    {
                        { 0, 0.5, new Animation(v => MenuContent.Opacity = v, MenuContent.Opacity, 0) },
                        { 0, 0.5, new Animation(v => MenuEmptyView.Opacity = v, MenuEmptyView.Opacity, 0) },
                        { 0.5, 1, new Animation(v => MenuShimmerLoader.Opacity = v, MenuShimmerLoader.Opacity, 1) }
                    }
                    .DisposeWith(_disposable)
                    .Commit(
                        this,
                        "PageModeChangedAnimation",
                        16,
                        250,
                        finished: (_, _) =>
                        {
                            // Once the fade completes, only the shimmer stays visible, so
                            // faded-out views stop taking layout and input.
                            MenuContent.IsVisible = false;
                            MenuEmptyView.IsVisible = false;
                            MenuShimmerLoader.IsVisible = true;
                        }
                    );

                break;
            case OrderPageMode.Menu:
                MenuContent.IsVisible = true;
                
                new Animation
                    {
                        { 0, 0.5, new Animation(v => MenuShimmerLoader.Opacity = v, MenuShimmerLoader.Opacity, 0) },
                        { 0, 0.5, new Animation(v => MenuEmptyView.Opacity = v, MenuEmptyView.Opacity, 0) },
                        { 0.5, 1, new Animation(v => MenuContent.Opacity = v, MenuContent.Opacity, 1) }
                    }
                    .DisposeWith(_disposable)
                    .Commit(
                        this,
                        "PageModeChangedAnimation",
                        16,
                        250,
                        finished: (_, _) =>
                        {
                            MenuShimmerLoader.IsVisible = false;
                            MenuEmptyView.IsVisible = false;
                            MenuContent.IsVisible = true;

                            // A brand selected while the menu was loading is scrolled to only now,
                            // once the content is visible.
                            if (ViewModel.SelectedVirtualBrand != null)
                            {
                                ScrollToSelectedVirtualBrand();
                            }
                        }
                    );

                break;
            case OrderPageMode.LocationNotSet:
                MenuEmptyView.IsVisible = true;

                new Animation
                    {
                        { 0, 0.5, new Animation(v => MenuShimmerLoader.Opacity = v, MenuShimmerLoader.Opacity, 0) },
                        { 0, 0.5, new Animation(v => MenuContent.Opacity = v, MenuContent.Opacity, 0) },
                        { 0.5, 1, new Animation(v => MenuEmptyView.Opacity = v, MenuEmptyView.Opacity, 1) }
                    }
                    .DisposeWith(_disposable)
                    .Commit(
                        this,
                        "PageModeChangedAnimation",
                        16,
                        250,
                        finished: (_, _) =>
                        {
                            MenuContent.IsVisible = false;
                            MenuShimmerLoader.IsVisible = false;
                            MenuEmptyView.IsVisible = true;
                        }
                    );

                break;
            // Unknown modes are rejected outright rather than ignored.
            default:
                // Only Loading, Menu and LocationNotSet are handled.
                throw new ArgumentOutOfRangeException(nameof(pageMode), $"{pageMode} is not supported.");
        }
    }

    /// <summary>
    /// Both directions run 300 ms. The outgoing header and content fade during the first half, and
    /// the incoming ones fade and slide in during the second half.
    /// </summary>
    private void ChangePageState(OrderPageState orderPageState)
    {
        if (orderPageState == OrderPageState.Details)
        {
            // Jumps to the selected group without animation before the details view fades in, so
            // it appears already positioned.
            DetailsPageContentView.ScrollToGroup(ViewModel.SelectedOnlineMenuGroup, false);

            // DetailsHeaderChanged is handed to the master header's fade-out animation; that
            // callback swaps container and header visibility.
            new Animation
                {
                    { 0, 0.5, MasterPageHeaderControl.GetFadeOutAnimation(DetailsHeaderChanged) },
                    { 0.5, 1, DetailsPageHeaderControl.GetFadeInAnimation() },

                    //Master
                    { 0, 0.5, new Animation(v => MasterPageContentControl.TranslationX = v, MasterPageContentControl.TranslationX, -ContentTranslationX) },
                    { 0, 0.5, new Animation(v => MasterPageContentControl.Opacity = v, MasterPageContentControl.Opacity, 0) },

                    //Details
                    { 0.5, 1, new Animation(v => DetailsPageContentView.TranslationX = v, DetailsPageContentView.TranslationX, 0) },
                    { 0.5, 1, new Animation(v => DetailsPageContentView.Opacity = v, DetailsPageContentView.Opacity, 1) }
                }
                .DisposeWith(_disposable)
                .Commit(this, "ChangePageAnimation", 16, 300);
            
            return;
        }

        // Reverse of the Details transition. Details slides to +10 and fades out, then master
        // slides back from its offset to 0.
        new Animation
            {
                { 0, 0.5, DetailsPageHeaderControl.GetFadeOutAnimation(HeaderChanged) },
                { 0.5, 1, MasterPageHeaderControl.GetFadeInAnimation() },

                //Details
                { 0, 0.5, new Animation(v => DetailsPageContentView.TranslationX = v, DetailsPageContentView.TranslationX, ContentTranslationX) },
                { 0, 0.5, new Animation(v => DetailsPageContentView.Opacity = v, DetailsPageContentView.Opacity, 0) },

                //Master
                { 0.5, 1, new Animation(v => MasterPageContentControl.TranslationX = v, MasterPageContentControl.TranslationX, 0) },
                { 0.5, 1, new Animation(v => MasterPageContentControl.Opacity = v, MasterPageContentControl.Opacity, 1) }
            }
            .DisposeWith(_disposable)
            .Commit(this, "ChangePageAnimation", 16, 300);

        return;

        // Shows the details container and header and hides the master ones, leaving only the
        // details side interactive.
        void DetailsHeaderChanged()
        {
            DetailsPageContainer.IsVisible = true;
            MasterPageContainer.IsVisible = false;

            MasterPageHeaderControl.IsVisible = false;
            DetailsPageHeaderControl.IsVisible = true;
        }

        // Inverse of DetailsHeaderChanged, restoring the master container and header.
        void HeaderChanged()
        {
            MasterPageContainer.IsVisible = true;
            DetailsPageContainer.IsVisible = false;
            
            DetailsPageHeaderControl.IsVisible = false;
            MasterPageHeaderControl.IsVisible = true;
        }
    }

    /// <summary>
    /// Skips the scroll while menus are loading or when the filtered menus are empty, since there
    /// is nothing to scroll to.
    /// </summary>
    private void ScrollToSelectedVirtualBrand()
    {
        if (!ViewModel.FilteredOnlineMenus.IsEmpty && !ViewModel.IsLoading)
        {
            TryScrollToSelectedBrand(ViewModel.SelectedVirtualBrand.Id);
        }
    }

    /// <summary>
    /// The selection is cleared after every attempt, whether or not the scroll found the brand, so
    /// each selection is consumed once.
    /// </summary>
    private void TryScrollToSelectedBrand(int virtualBrandId)
    {
        MasterPageContentControl.TryScrollToSelectedBrand(virtualBrandId);

        ViewModel.ClearSelectedVirtualBrand();
    }

    /// <summary>
    /// Unlike NavigateBack, the three checks are independent, so a single reset can start closing
    /// both searches and leaving details at the same time.
    /// </summary>
    private void ResetViewToDefault()
    {
        if (DetailsPageHeaderControl.IsSearchMode)
        {
            MitarelCoreStatics.AsyncHelper.FireTaskAndForget(DetailsPageHeaderControl.ToggleSearchAsync);
        }

        if (MasterPageHeaderControl.IsSearchMode)
        {
            MitarelCoreStatics.AsyncHelper.FireTaskAndForget(MasterPageHeaderControl.ToggleSearchAsync);
        }

        if (ViewModel.CurrentPageState == OrderPageState.Details)
        {
            MitarelCoreStatics.AsyncHelper.FireTaskAndForget(ViewModel.OnGoBackToMainPageCommandAsync);
        }
    }

    /// <summary>
    /// Managed subscriptions and animations are released only when disposing is true; the base
    /// Dispose is still called on every call.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            _isDisposed = true;

            if (disposing)
            {
                _disposable.Dispose();
            }
        }
        
        base.Dispose(disposing);
    }
}
