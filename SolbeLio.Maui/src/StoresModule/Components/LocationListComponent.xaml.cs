/*
 * Shows store locations in a panel that slides between a collapsed position, where its top margin
 * equals CollapsedListTopMargin, and a maximized position at top margin 0. On iOS a one-finger pan
 * moves the margin live and snaps it open or shut on release. On Android a swipe recognizer
 * toggles between the two states. The gesture hookups are made in SubscribeToObservables and tied
 * to _disposable through a behavior. The favorite switch, the selected location and search mode
 * each adjust the list, and Maximize and Minimize share one animation name that the pan handler
 * checks before acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Extensions;
using NORRATEC.Mvvm.Maui.Behaviors;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.StoresModule.Enums;

namespace SolbeLio.Maui.StoresModule.Components
{
    public partial class LocationListComponent
    {
        #region Bindable properties

        /// <summary>
        /// The command properties from here down are only stored for binding; none of them is
        /// invoked in this code-behind.
        /// </summary>
        public static readonly BindableProperty OrderHereCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, RelayCommand<SolbeLioLocationModel>>(nameof(OrderHereCommand));

        public static readonly BindableProperty ViewDetailsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, IAsyncRelayCommand<SolbeLioLocationModel>>(nameof(ViewDetailsCommand));
        
        public static readonly BindableProperty SelectLocationCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, RelayCommand<SolbeLioLocationModel>>(nameof(SelectLocationCommand));

        public static readonly BindableProperty EnableLocationServicesCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, ICommand>(nameof(EnableLocationServicesCommand));

        public static readonly BindableProperty RedirectToSignInCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, ICommand>(nameof(RedirectToSignInCommand));


        /// <summary>
        /// Any new value replaces the whole Margin, so the panel jumps to the collapsed position
        /// even if it was maximized.
        /// </summary>
        public static readonly BindableProperty CollapsedListTopMarginProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, double>(nameof(CollapsedListTopMargin), propertyChanged: tuple => tuple.Item1.OnCollapsedListTopMarginChanged());

        /// <summary>
        /// An empty sequence rather than null is the default, so the list has something to
        /// enumerate before the host binds a value.
        /// </summary>
        public static readonly BindableProperty LocationsProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, IEnumerable<SolbeLioLocationModel>>(host => host.Locations, Enumerable.Empty<SolbeLioLocationModel>());

        public static readonly BindableProperty FavoriteLocationsProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, IEnumerable<SolbeLioLocationModel>>(host => host.FavoriteLocations, Enumerable.Empty<SolbeLioLocationModel>());

        public static readonly BindableProperty EmptyCollectionReasonProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, LocationListEmptyReason>(propertyName: nameof(LocationListComponent.EmptyCollectionReason), defaultValue: LocationListEmptyReason.LocationServicesDisabled);


        /// <summary>
        /// Two-way, so a change made inside the component flows back to the host; each change
        /// rebinds the collection view's items source.
        /// </summary>
        public static readonly BindableProperty IsFavoriteSwitchTurnedOnProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<LocationListComponent, bool>(nameof(IsFavoriteSwitchTurnedOn), propertyChanged: tuple => tuple.Item1.OnIsFavoriteSwitchTurnedOnChanged());

        public static readonly BindableProperty ShowFavoriteSelectorProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, bool>(nameof(ShowFavoriteSelector));

        public static readonly BindableProperty ToggleFavoriteStoreCommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, IAsyncRelayCommand<SolbeLioLocationModel>>(nameof(ToggleFavoriteStoreCommand));


        /// <summary>
        /// The third tuple item is handed on, and OnSelectedLocationChanged scrolls to it when it
        /// is not null.
        /// </summary>
        public static readonly BindableProperty SelectedLocationProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, SolbeLioLocationModel>(nameof(SelectedLocation), propertyChanged: tuple => tuple.Item1.OnSelectedLocationChanged(tuple.Item3));

        /// <summary>
        /// While a text search is typed, the list opens fully so the results show above the keyboard.
        /// </summary>
        public static readonly BindableProperty IsSearchingProperty = BindablePropertyExtensions.CreateBindableProperty<LocationListComponent, bool>(nameof(IsSearching), propertyChanged: tuple => tuple.Item1.OnIsSearchingChanged());

        #endregion

        /// <summary>
        /// A top margin of 0 lets the panel reach the top of its container; the pan and snap math
        /// assumes this is the smaller bound.
        /// </summary>
        private const double MaximizedTopMargin = 0;

        /// <summary>
        /// Maximize and Minimize both commit under this name, so the pan handler can tell when
        /// either one is running.
        /// </summary>
        private const string ToggleComponentAnimationName = "ToggleComponentAnimation";

        private readonly CompositeDisposable _disposable;

        /// <summary>
        /// Only created on Android; it stays null on iOS and on other platforms.
        /// </summary>
        private readonly SwipeGestureRecognizer _swipeGestureRecognizer;

        /// <summary>
        /// Only created on iOS; on other platforms neither recognizer exists and no gesture is
        /// attached.
        /// </summary>
        private readonly PanGestureRecognizer _panGestureRecognizer;

        /// <summary>
        /// Set when a pan starts: Down means the pan began from the maximized position, Up means it
        /// began from anywhere else.
        /// </summary>
        private SwipeDirection? _directionFromGestureStarted;

        /// <summary>
        /// Holds the margin from the latest Running update, and OnPanGestureFinished decides
        /// whether to snap from this value.
        /// </summary>
        private double _lastKnownTopMargin;

        #region Properties

        public RelayCommand<SolbeLioLocationModel> OrderHereCommand
        {
            get => (RelayCommand<SolbeLioLocationModel>)GetValue(OrderHereCommandProperty);
            set => SetValue(OrderHereCommandProperty, value);
        }

        public IAsyncRelayCommand<SolbeLioLocationModel> ViewDetailsCommand
        {
            get => (IAsyncRelayCommand<SolbeLioLocationModel>)GetValue(ViewDetailsCommandProperty);
            set => SetValue(ViewDetailsCommandProperty, value);
        }

        public RelayCommand<SolbeLioLocationModel> SelectLocationCommand
        {
            get => (RelayCommand<SolbeLioLocationModel>)GetValue(SelectLocationCommandProperty);
            set => SetValue(SelectLocationCommandProperty, value);
        }

        public ICommand EnableLocationServicesCommand
        {
            get => (ICommand)GetValue(EnableLocationServicesCommandProperty);
            set => SetValue(EnableLocationServicesCommandProperty, value);
        }

        public ICommand RedirectToSignInCommand
        {
            get => (ICommand)GetValue(RedirectToSignInCommandProperty);
            set => SetValue(RedirectToSignInCommandProperty, value);
        }

        public double CollapsedListTopMargin
        {
            get => (double)GetValue(CollapsedListTopMarginProperty);
            set => SetValue(CollapsedListTopMarginProperty, value);
        }

        public IEnumerable<SolbeLioLocationModel> Locations
        {
            get => (IEnumerable<SolbeLioLocationModel>)GetValue(LocationsProperty);
            set => SetValue(LocationsProperty, value);
        }

        public IEnumerable<SolbeLioLocationModel> FavoriteLocations
        {
            get => (IEnumerable<SolbeLioLocationModel>)GetValue(FavoriteLocationsProperty);
            set => SetValue(FavoriteLocationsProperty, value);
        }

        public LocationListEmptyReason EmptyCollectionReason
        {
            get => (LocationListEmptyReason)GetValue(EmptyCollectionReasonProperty);
            set => SetValue(EmptyCollectionReasonProperty, value);
        }

        public bool IsFavoriteSwitchTurnedOn
        {
            get => (bool)GetValue(IsFavoriteSwitchTurnedOnProperty);
            set => SetValue(IsFavoriteSwitchTurnedOnProperty, value);
        }

        public bool ShowFavoriteSelector
        {
            get => (bool)GetValue(ShowFavoriteSelectorProperty);
            set => SetValue(ShowFavoriteSelectorProperty, value);
        }

        public IAsyncRelayCommand<SolbeLioLocationModel> ToggleFavoriteStoreCommand
        {
            get => (IAsyncRelayCommand<SolbeLioLocationModel>)GetValue(ToggleFavoriteStoreCommandProperty);
            set => SetValue(ToggleFavoriteStoreCommandProperty, value);
        }

        public SolbeLioLocationModel SelectedLocation
        {
            get => (SolbeLioLocationModel)GetValue(SelectedLocationProperty);
            set => SetValue(SelectedLocationProperty, value);
        }

        public bool IsSearching
        {
            get => (bool)GetValue(IsSearchingProperty);
            set => SetValue(IsSearchingProperty, value);
        }

        #endregion

        public LocationListComponent()
        {
            InitializeComponent();

            // The platform choice made here must match the one in SubscribeToObservables, which
            // uses whichever recognizer was created.
            if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
            {
                _panGestureRecognizer = new()
                {
                    TouchPoints = 1
                };
            }
            else if (DeviceInfo.Current.Platform == DevicePlatform.Android)
            {
                _swipeGestureRecognizer = new()
                {
                    Direction = SwipeDirection.Up
                };
            }

            _disposable = new();

            // SubscribeToObservables is handed to the behavior together with _disposable instead
            // of being called here, so the gesture subscriptions are held by that disposable.
            Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
        }

        private void SubscribeToObservables()
        {
            if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
            {
                MainContentGrid.GestureRecognizers.Add(_panGestureRecognizer);
                // Each pan update is queued through FireAndForget, so the handler runs outside the
                // event call.
                Observable.FromEventPattern<EventHandler<PanUpdatedEventArgs>, PanUpdatedEventArgs>(ev => _panGestureRecognizer.PanUpdated += ev, ev => _panGestureRecognizer.PanUpdated -= ev)
                    .AsyncSubscribe(pattern => MitarelCoreStatics.AsyncHelper.FireAndForget(() => OnPanGestureRecognizerOnPanUpdated(pattern.EventArgs), AsyncMode.ExecuteAsync), _disposable);
            }
            else if (DeviceInfo.Current.Platform == DevicePlatform.Android)
            {
                MainContentGrid.GestureRecognizers.Add(_swipeGestureRecognizer);
                Observable.FromEventPattern<EventHandler<SwipedEventArgs>, SwipedEventArgs>(ev => _swipeGestureRecognizer.Swiped += ev, ev => _swipeGestureRecognizer.Swiped -= ev)
                    .AsyncSubscribe(pattern => MitarelCoreStatics.AsyncHelper.FireAndForget(() => OnSwipeGestureRecognizerSwiped(pattern.EventArgs.Direction), AsyncMode.ExecuteAsync), _disposable);
            }
        }

        private void OnIsFavoriteSwitchTurnedOnChanged()
        {
            // For example, switching on binds ItemsSource to the FavoriteLocations path on this
            // component, and switching off binds it back to Locations.
            var bindPath = IsFavoriteSwitchTurnedOn ? nameof(FavoriteLocations) : nameof(Locations);
            LocationsCollectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding(bindPath, source: this));
        }

        private void OnIsSearchingChanged()
        {
            // Only the start of a search opens the panel; ending a search leaves it where it is.
            if (IsSearching)
                Maximize();
        }

        private void OnSwipeGestureRecognizerSwiped(SwipeDirection direction)
        {
            // After each swipe, the recognizer's direction is flipped, so only the opposite swipe
            // is recognized next and the panel alternates between the two states.
            if (direction == SwipeDirection.Down)
            {
                Minimize();
                _swipeGestureRecognizer.Direction = SwipeDirection.Up;
            }
            else
            {
                Maximize();
                _swipeGestureRecognizer.Direction = SwipeDirection.Down;
            }
        }

        private void OnSelectedLocationChanged(SolbeLioLocationModel model)
        {
            // A null selection leaves the scroll position unchanged.
            if (model is not null)
                LocationsCollectionView.ScrollTo(model, position: ScrollToPosition.Start);
        }

        private void OnCollapsedListTopMarginChanged() =>
            Margin = new Thickness(0, CollapsedListTopMargin, 0, 0);

        #region Gestures logic

        private void OnPanGestureRecognizerOnPanUpdated(PanUpdatedEventArgs args)
        {
            // Every pan status is dropped while a toggle animation runs, so a drag cannot fight
            // the animated margin.
            if (this.AnimationIsRunning(ToggleComponentAnimationName)) return;

            switch (args.StatusType)
            {
                case GestureStatus.Started:
                    // Only an exact top of 0 counts as maximized; a panel resting partway is
                    // treated as starting from collapsed.
                    _directionFromGestureStarted = Margin.Top == 0 ? SwipeDirection.Down : SwipeDirection.Up;
                    break;
                case GestureStatus.Running:
                    OnPanGestureRunning(args.TotalY);
                    break;
                case GestureStatus.Completed:
                case GestureStatus.Canceled:
                    OnPanGestureFinished();
                    break;
            }
        }

        private void OnPanGestureRunning(double totalY)
        {
            // Example with CollapsedListTopMargin 400: a pan started collapsed with TotalY -150
            // gives 250, and one with TotalY +50 gives 450, which is clamped to 400. A pan started
            // maximized with TotalY 120 gives 120. Math.Clamp throws if CollapsedListTopMargin is
            // below 0.
            var initialTopMargin = _directionFromGestureStarted == SwipeDirection.Down ? MaximizedTopMargin : CollapsedListTopMargin;
            var topMargin = Math.Clamp(totalY + initialTopMargin, MaximizedTopMargin, CollapsedListTopMargin);

            UpdateControlTopMargin(topMargin);
            _lastKnownTopMargin = topMargin;
        }

        private void UpdateControlTopMargin(double topMargin) =>
            Margin = new Thickness(Margin.Left, topMargin, Margin.Right, Margin.Bottom);

        private void OnPanGestureFinished()
        {
            // A release at the collapsed position needs no snap. If CollapsedListTopMargin is 0,
            // the clamp always yields 0, so this return also prevents the division below from
            // running with a zero height.
            if (_lastKnownTopMargin == CollapsedListTopMargin) return;

            // Because the maximized margin is 0, this equals CollapsedListTopMargin.
            var fullHeight = Math.Abs(CollapsedListTopMargin - MaximizedTopMargin);

            // A drag of more than 20% of the height in either direction commits the change. With a
            // height of 400, a pan from collapsed released at 300 (0.75) maximizes, and one
            // released at 330 (0.825) collapses again. A pan from maximized released at 60 (0.15)
            // stays open, and one released at 100 (0.25) collapses. With no recorded start
            // direction, neither test matches and the panel minimizes.
            if (_directionFromGestureStarted is SwipeDirection.Down && _lastKnownTopMargin / fullHeight < 0.2 ||
                _directionFromGestureStarted is SwipeDirection.Up && _lastKnownTopMargin / fullHeight < 0.8)
                Maximize();
            else
                Minimize();
        }

        /// <summary>
        /// Animates the header to reach maximized state.
        /// </summary>
        private void Maximize()
        {
            // The inner animation drives only the top margin, from its current value to 0, and
            // keeps the other three sides as they are at each tick.
            var animation = new Animation();
            animation.Add(0, 1, new Animation(v => Margin = new Thickness(Margin.Left, v, Margin.Right, Margin.Bottom), Margin.Top, MaximizedTopMargin));
            // Runs at a 16 ms tick for 100 ms with SinOut easing, so a partly dragged panel
            // finishes the distance it has left in the same time.
            animation.Commit(this, ToggleComponentAnimationName, 16, 100, Easing.SinOut);
        }

        /// <summary>
        /// Animates the header to reach minimized state.
        /// </summary>
        private void Minimize()
        {
            var animation = new Animation();
            // Mirrors Maximize, but animates the top margin toward CollapsedListTopMargin as read
            // when the animation is built.
            animation.Add(0, 1, new Animation(v => Margin = new Thickness(Margin.Left, v, Margin.Right, Margin.Bottom), Margin.Top, CollapsedListTopMargin));
            animation.Commit(this, ToggleComponentAnimationName, 16, 100, Easing.SinOut);
        }

        #endregion
    }
}
