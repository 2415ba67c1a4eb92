/*
 * Runs an ordering page that moves between a master brand list and a details view, and between
 * loading, content and empty menu views, all driven by the view model. The constructor subscribes
 * to view-model interactions and property-change streams and keeps every subscription in one
 * CompositeDisposable, which Dispose releases. Page-mode and page-state changes become cross-fade
 * animations: the outgoing views fade out during the first half and the incoming ones fade in
 * during the second. Back navigation leaves search modes first and the details page after that.
 * Brand selection, whether from the header command or the view model, scrolls the master content
 * and then clears the selection.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Interfaces;
using ReactiveUI;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Pages
{
    public partial class OrderPage : SolbeLioTabPage<OrderViewModel>, INavigateBack, IDisposable
    {
        /// <summary>
        /// Holds every subscription made in SubscribeToObservables, so disposing it detaches the
        /// page from the view model's streams.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        /// <summary>
        /// Lets Dispose(bool) do its work only once.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Horizontal offset used in ChangePageState. Outgoing master content slides to -10 and
        /// outgoing details content slides to +10, while incoming content slides back to 0.
        /// </summary>
        public static int ContentTranslationX => 10;

        public OrderPage()
        {
            InitializeComponent();

            // Must exist before SubscribeToObservables runs, because each subscription is added to
            // it with DisposeWith.
            _disposable = new CompositeDisposable();
            // Each subscription dereferences ViewModel, so the view model must already be set at
            // this point.
            SubscribeToObservables();

            MasterPageHeaderControl.VirtualBrandSelectedCommand =
                new RelayCommand<VirtualBrandOnlineMenuModel>(OnVirtualBrandSelectedCommand);

            // On iOS only, the content is pushed down by the status bar height through its top
            // margin.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var statusBarHeight = ServiceProvider.ResolveService<IStatusBarService>().GetHeight();
                StatusBarAdjustedContent.Margin = new Thickness(0, statusBarHeight, 0, 0);
            }
        }

        /// <summary>
        /// Unwinds one step per call, in priority order: close the details search, otherwise close
        /// the master search, otherwise go back from the details page to the main page. When none
        /// applies, nothing happens. The work is fire-and-forget, so this returns before the toggle
        /// or navigation finishes.
        /// </summary>
        public void NavigateBack()
        {
            if (DetailsPageHeaderControl.IsSearchMode)
            {
                AsyncHelper.FireTaskAndForget(() => DetailsPageHeaderControl.ToggleSearchAsync());
            }
            else if (MasterPageHeaderControl.IsSearchMode)
            {
                AsyncHelper.FireTaskAndForget(() => MasterPageHeaderControl.ToggleSearchAsync());
            }
            else if (ViewModel.CurrentPageState is OrderPageState.DetailsPage)
            {
                AsyncHelper.FireTaskAndForget(() => ViewModel.OnGoBackToMainPageCommandAsync());
            }
        }

        /// <summary>
        /// The condition mirrors the three branches of NavigateBack. It returns true only when
        /// NavigateBack will act; otherwise it returns false so the platform handles the back press
        /// itself.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (!DetailsPageHeaderControl.IsSearchMode
                && !MasterPageHeaderControl.IsSearchMode
                && ViewModel.CurrentPageState is not OrderPageState.DetailsPage)
            {
                return false;
            }

            NavigateBack();
            return true;
        }

        private void SubscribeToObservables()
        {
            // Each state-change interaction from the view model runs the master/details transition
            // for the requested state.
            ViewModel.StateChange
                .RegisterHandler(interaction => ChangePageState(interaction.Input))
                .DisposeWith(_disposable);

            // DistinctUntilChanged drops notifications that repeat the same mode, so the animation
            // is not restarted. The handler is marshalled to the main thread because it changes
            // view properties.
            ViewModel
                .GetPropertyChangedObservable(nameof(OrderViewModel.PageMode))
                .Select(_ => ViewModel.PageMode)
                .DistinctUntilChanged()
                .Subscribe(pageMode => NORRATEC.Extensions.Fundamentals.Dispatcher.BeginInvokeOnMainThread(() => OnPageModeChanged(pageMode)))
                .DisposeWith(_disposable);

            // Null selections are skipped, and only the brand Id is passed on to the scroll.
            // Unlike the page-mode stream, this one is not dispatched to the main thread.
            ViewModel
                .GetPropertyChangedObservable(nameof(OrderViewModel.SelectedVirtualBrand))
                .Select(_ => ViewModel.SelectedVirtualBrand)
                .WhereNotNull()
                .Select(selectedVirtualBrand => selectedVirtualBrand.Id)
                .Subscribe(TryScrollToSelectedBrand)
                .DisposeWith(_disposable);

            // Any non-null emission hides the menu content and the empty view at once, without
            // animation.
            ViewModel.ReorderingSubject
                .WhereNotNull()
                .Subscribe(_ => ImmediatelyHideContent())
                .DisposeWith(_disposable);

            // Each non-null location number unwinds search modes and the details page through
            // OnCurrentlyPlacedOrderLocationNoChanged.
            ViewModel
                .GetPropertyChangedObservable(nameof(OrderViewModel.CurrentlyPlacedOrderLocationNo))
                .Select(_ => ViewModel.CurrentlyPlacedOrderLocationNo)
                .WhereNotNull()
                .Subscribe(_ => OnCurrentlyPlacedOrderLocationNoChanged())
                .DisposeWith(_disposable);
        }

        private void OnVirtualBrandSelectedCommand(VirtualBrandOnlineMenuModel virtualBrandOnlineMenuModel)
        {
            TryScrollToSelectedBrand(virtualBrandOnlineMenuModel.VirtualBrandId);
        }

        private void ImmediatelyHideContent()
        {
            MenuContent.IsVisible = false;
            MenuEmptyView.IsVisible = false;
        }

        /// <summary>
        /// Each case first makes the target view visible so its fade-in can be seen. The other two
        /// views fade from their current opacity to 0 over the first half of 250 ms (16 ms per
        /// frame), then the target fades to 1 over the second half. The finished callback sets the
        /// final visibility of all three views. Every case commits under the same name on this
        /// page, so a newer mode change takes the place of a running one.
        /// </summary>
        private void OnPageModeChanged(OrderPageMode pageMode)
        {
            switch (pageMode)
            {
                case OrderPageMode.Loading:
                    MenuShimmerLoader.IsVisible = true;

                    var animationToLoadingMode = new Animation();
                    animationToLoadingMode.Add(0, 0.5, new Animation(v => MenuContent.Opacity = v, MenuContent.Opacity, 0));
                    animationToLoadingMode.Add(0, 0.5, new Animation(v => MenuEmptyView.Opacity = v, MenuEmptyView.Opacity, 0));
                    animationToLoadingMode.Add(0.5, 1, new Animation(v => MenuShimmerLoader.Opacity = v, MenuShimmerLoader.Opacity, 1));

                    animationToLoadingMode.Commit(this, "PageModeChangedAnimation", 16, 250, finished: (_, _) =>
                    {
                        MenuContent.IsVisible = false;
                        MenuEmptyView.IsVisible = false;
                        MenuShimmerLoader.IsVisible = true;
                    });

                    break;
                case OrderPageMode.Content:
                    MenuContent.IsVisible = true;

                    var animationToContentMode = new Animation();
                    animationToContentMode.Add(0, 0.5, new Animation(v => MenuShimmerLoader.Opacity = v, MenuShimmerLoader.Opacity, 0));
                    animationToContentMode.Add(0, 0.5, new Animation(v => MenuEmptyView.Opacity = v, MenuEmptyView.Opacity, 0));
                    animationToContentMode.Add(0.5, 1, new Animation(v => MenuContent.Opacity = v, MenuContent.Opacity, 1));

                    animationToContentMode.Commit(this, "PageModeChangedAnimation", 16, 250, finished: (_, _) =>
                    {
                        MenuShimmerLoader.IsVisible = false;
                        MenuEmptyView.IsVisible = false;
                        MenuContent.IsVisible = true;
                        // Once content is fully shown, a brand selection that is still pending is
                        // scrolled to.
                        if (ViewModel.SelectedVirtualBrand is not null)
                        {
                            ScrollToSelectedVirtualBrand();
                        }
                    });

                    break;
                case OrderPageMode.Empty:
                    MenuEmptyView.IsVisible = true;

                    var animationToEmptyMode = new Animation();
                    animationToEmptyMode.Add(0, 0.5, new Animation(v => MenuShimmerLoader.Opacity = v, MenuShimmerLoader.Opacity, 0));
                    animationToEmptyMode.Add(0, 0.5, new Animation(v => MenuContent.Opacity = v, MenuContent.Opacity, 0));
                    animationToEmptyMode.Add(0.5, 1, new Animation(v => MenuEmptyView.Opacity = v, MenuEmptyView.Opacity, 1));

                    animationToEmptyMode.Commit(this, "PageModeChangedAnimation", 16, 250, finished: (_, _) =>
                    {
                        MenuContent.IsVisible = false;
                        MenuShimmerLoader.IsVisible = false;
                        MenuEmptyView.IsVisible = true;
                    });

                    break;
                default:
                    // Any mode outside the three handled values throws.
                    throw new ArgumentOutOfRangeException(nameof(pageMode), $"{pageMode} is not supported.");
            }
        }

        /// <summary>
        /// Runs a 300 ms transition. DetailsPage takes the first branch, and every other state
        /// takes the mirrored second branch. The callback passed to the outgoing header's fade-out
        /// swaps the visibility of both containers and both headers. During the first half, the
        /// outgoing content slides by ContentTranslationX and fades out; during the second half,
        /// the incoming header fades in and the incoming content slides to 0 and fades to 1.
        /// </summary>
        private void ChangePageState(OrderPageState orderPageState)
        {
            if (orderPageState == OrderPageState.DetailsPage)
            {
                var animation = new Animation();

                animation.Add(0, 0.5, MasterPageHeaderControl.GetFadeOutAnimation(() =>
                {
                    DetailsPageContainer.IsVisible = true;
                    MasterPageContainer.IsVisible = false;
                    MasterPageHeaderControl.IsVisible = false;
                    DetailsPageHeaderControl.IsVisible = true;
                }));
                animation.Add(0.5, 1, DetailsPageHeaderControl.GetFadeInAnimation());
                animation.Add(0, 0.5,
                    new Animation(v => MasterPageContentControl.TranslationX = v, MasterPageContentControl.TranslationX, -ContentTranslationX));
                animation.Add(0, 0.5,
                    new Animation(v => MasterPageContentControl.Opacity = v, MasterPageContentControl.Opacity, 0));
                animation.Add(0.5, 1,
                    new Animation(v => DetailsPageContentView.TranslationX = v, DetailsPageContentView.TranslationX, 0));
                animation.Add(0.5, 1,
                    new Animation(v => DetailsPageContentView.Opacity = v, DetailsPageContentView.Opacity, 1));

                animation.Commit(this, "ChangePageAnimation", 16, 300);
            }
            else
            {
                var animation = new Animation();

                animation.Add(0, 0.5, DetailsPageHeaderControl.GetFadeOutAnimation(() =>
                {
                    MasterPageContainer.IsVisible = true;
                    DetailsPageContainer.IsVisible = false;
                    DetailsPageHeaderControl.IsVisible = false;
                    MasterPageHeaderControl.IsVisible = true;
                }));
                animation.Add(0.5, 1, MasterPageHeaderControl.GetFadeInAnimation());
                animation.Add(0, 0.5,
                    new Animation(v => DetailsPageContentView.TranslationX = v, DetailsPageContentView.TranslationX, ContentTranslationX));
                animation.Add(0, 0.5,
                    new Animation(v => DetailsPageContentView.Opacity = v, DetailsPageContentView.Opacity, 0));
                animation.Add(0.5, 1,
                    new Animation(v => MasterPageContentControl.TranslationX = v, MasterPageContentControl.TranslationX, 0));
                animation.Add(0.5, 1,
                    new Animation(v => MasterPageContentControl.Opacity = v, MasterPageContentControl.Opacity, 1));

                animation.Commit(this, "ChangePageAnimation", 16, 300);
            }
        }

        /// <summary>
        /// Scrolls only when the filtered menus are not empty and the view model is not loading.
        /// The caller must make sure SelectedVirtualBrand is not null, since its Id is read here.
        /// </summary>
        private void ScrollToSelectedVirtualBrand()
        {
            if (!ViewModel.FilteredOnlineMenus.IsEmpty && !ViewModel.IsLoading)
            {
                TryScrollToSelectedBrand(ViewModel.SelectedVirtualBrand.Id);
            }
        }

        /// <summary>
        /// The result of the control's scroll attempt is ignored, so the selection is cleared after
        /// every attempt, whether or not the scroll succeeded.
        /// </summary>
        private void TryScrollToSelectedBrand(int virtualBrandId)
        {
            MasterPageContentControl.TryScrollToSelectedBrand(virtualBrandId);

            ViewModel.ClearSelectedVirtualBrand();
        }

        /// <summary>
        /// Unlike NavigateBack, the three checks run independently, so both search modes and the
        /// details page can all be unwound by one change.
        /// </summary>
        private void OnCurrentlyPlacedOrderLocationNoChanged()
        {
            if (DetailsPageHeaderControl.IsSearchMode)
            {
                AsyncHelper.FireTaskAndForget(() => DetailsPageHeaderControl.ToggleSearchAsync());
            }

            if (MasterPageHeaderControl.IsSearchMode)
            {
                AsyncHelper.FireTaskAndForget(() => MasterPageHeaderControl.ToggleSearchAsync());
            }

            if (ViewModel.CurrentPageState is OrderPageState.DetailsPage)
            {
                AsyncHelper.FireTaskAndForget(() => ViewModel.OnGoBackToMainPageCommandAsync());
            }
        }

        /// <summary>
        /// A second call returns early. The subscriptions are disposed only when called with
        /// disposing set to true, but the page is marked disposed either way.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
