/*
 * Shows a map of location pins, keeps a bindable visible area in step with the map, and moves the
 * map to the user's position or a default position. When Locations changes, pins are rebuilt with
 * marker images that are loaded only while still unset, and each pin subscribes to its marker
 * clicks and to its location's IsSelectedOnMap flag. A user pan that changes VisibleRegion reveals
 * the search-area button, and tapping it pushes the region into VisibleArea for the bound
 * consumer. Moves the component starts itself raise _isInternalNavigate, so they do not reveal
 * that button. Observables are subscribed through SubscribeToObservables, which is handed, with
 * _disposable, to a DisposeOnUnloadBehavior.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.CoreModule.Enums;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Basics;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Tools;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using NORRATEC.Mvvm.Xamarin.Commands;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.PancakeView;
using SolbeLio.StoresModule.Enums;
using BusinessLogic.Core.Models;
using static NORRATEC.Extensions.Fundamentals.AsyncHelper;

namespace SolbeLio.Xamarin.Forms.StoresModule.Components
{
    /// <summary>
    ///     The map component.
    /// </summary>
    public partial class MapComponent
    {
        /// <summary>
        ///     The geolocation permission status property.
        /// </summary>
        public static readonly BindableProperty GeolocationPermissionStatusProperty = BindablePropertyExtensions.CreateBindableProperty<MapComponent, StoresPageGeolocationPermissionStatus>(view => view.GeolocationPermissionStatus, StoresPageGeolocationPermissionStatus.InitialStatus, BindingMode.OneWay, null, tuple => tuple.Item1.OnGeolocationPermissionStatusChanged(tuple.Item3));

        /// <summary>
        ///     The current user position property.
        /// </summary>
        public static readonly BindableProperty CurrentUserPositionProperty = BindablePropertyExtensions.CreateBindableProperty<MapComponent, Position>(view => view.CurrentUserPosition);

        /// <summary>
        ///     The locations property.
        /// </summary>
        public static readonly BindableProperty LocationsProperty = BindablePropertyExtensions.CreateBindableProperty<MapComponent, IEnumerable<SolbeLioLocationModel>?>(view => view.Locations, null, BindingMode.OneWay, null, tuple => tuple.Item1.OnLocationsChanged());

        /// <summary>
        ///     The visible area property.
        /// </summary>
        public static readonly BindableProperty VisibleAreaProperty = BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<MapComponent, MapSpan>(view => view.VisibleArea);

        /// <summary>
        ///     The default position property.
        /// </summary>
        public static readonly BindableProperty DefaultPositionProperty = BindablePropertyExtensions.CreateBindableProperty<MapComponent, Position>(view => view.DefaultPosition);

        /// <summary>
        ///     The select location command property.
        /// </summary>
        public static readonly BindableProperty SelectLocationCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MapComponent, RelayCommand<SolbeLioLocationModel>>(view => view.SelectLocationCommand);

        /// <summary>
        ///     The hide search area button property.
        /// </summary>
        public static readonly BindableProperty HideSearchAreaButtonProperty = BindablePropertyExtensions.CreateBindableProperty<MapComponent, bool>(view => view.HideSearchAreaButton, false, BindingMode.OneWay, null, tuple => tuple.Item1.OnHideSearchAreaButtonChanged());

        /// <summary>
        ///     The is map navigating property.
        /// </summary>
        public static readonly BindableProperty IsMapNavigatingProperty = BindablePropertyExtensions.CreateBindableProperty<MapComponent, bool>(view => view.IsMapNavigating, false, BindingMode.OneWayToSource);

        /// <summary>
        /// Holds the observable subscriptions, _pinSubscriptions and MapView, so disposing it tears
        /// all of them down together.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        /// <summary>
        /// Subscriptions tied to the current pins; cleared on every rebuild so handlers of replaced
        /// pins and locations are detached.
        /// </summary>
        private readonly CompositeDisposable _pinSubscriptions;
        /// <summary>
        /// True while the component moves the map itself; the VisibleRegion subscription checks it
        /// so programmatic moves do not reveal the search-area button.
        /// </summary>
        private readonly InterlockedBool _isInternalNavigate;

        /// <summary>
        /// Marker image bytes, loaded on the first pin update and reused for every later pin.
        /// </summary>
        private byte[] _mapMarkerBytes;
        private byte[] _selectedMapMarkerBytes;
        private byte[] _favoriteMapMarkerBytes;

        /// <summary>
        ///     Initializes a new instance of the <see cref="MapComponent" /> class.
        /// </summary>
        public MapComponent()
        {
            InitializeComponent();

            _isInternalNavigate = new InterlockedBool(false);
            _disposable = new CompositeDisposable();

            _pinSubscriptions = new CompositeDisposable();
            // Adding the pin collection to _disposable means one dispose also releases all per-pin
            // subscriptions.
            _disposable.Add(_pinSubscriptions);
            _disposable.Add(MapView);

            // Tapping the search button hides it and publishes the current visible region.
            SearchButtonTapGestureRecognizer.Command = new Command(OnSearchButtonCommand);
            // Tapping the center control moves the map to CurrentUserPosition.
            MapCenterTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(OnMapCenterCommandAsync);

            // Passes the disposables and the subscribe callback to the behavior, which owns when
            // they are used.
            Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
        }

        /// <summary>
        ///     Gets or sets the geolocation permission status.
        /// </summary>
        public StoresPageGeolocationPermissionStatus GeolocationPermissionStatus
        {
            get { return (StoresPageGeolocationPermissionStatus)GetValue(GeolocationPermissionStatusProperty); }
            set { SetValue(GeolocationPermissionStatusProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the current user position.
        /// </summary>
        public Position CurrentUserPosition
        {
            get { return (Position)GetValue(CurrentUserPositionProperty); }
            set { SetValue(CurrentUserPositionProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the locations.
        /// </summary>
        public IEnumerable<SolbeLioLocationModel>? Locations
        {
            get { return (IEnumerable<SolbeLioLocationModel>?)GetValue(LocationsProperty); }
            set { SetValue(LocationsProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the visible area.
        /// </summary>
        public MapSpan VisibleArea
        {
            get { return (MapSpan)GetValue(VisibleAreaProperty); }
            set { SetValue(VisibleAreaProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the map logo bottom padding.
        /// </summary>
        public double MapLogoBottomPadding
        {
            get { return MapView.MapLogoBottomPadding; }
            set { MapView.MapLogoBottomPadding = value; }
        }

        /// <summary>
        ///     Gets or sets the default position.
        /// </summary>
        public Position DefaultPosition
        {
            get { return (Position)GetValue(DefaultPositionProperty); }
            set { SetValue(DefaultPositionProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the select location command.
        /// </summary>
        public RelayCommand<SolbeLioLocationModel>? SelectLocationCommand
        {
            get { return (RelayCommand<SolbeLioLocationModel>?)GetValue(SelectLocationCommandProperty); }
            set { SetValue(SelectLocationCommandProperty, value); }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether hide search area button.
        /// </summary>
        public bool HideSearchAreaButton
        {
            get { return (bool)GetValue(HideSearchAreaButtonProperty); }
            set { SetValue(HideSearchAreaButtonProperty, value); }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether is map navigating.
        /// </summary>
        public bool IsMapNavigating
        {
            get { return (bool)GetValue(IsMapNavigatingProperty); }
            set { SetValue(IsMapNavigatingProperty, value); }
        }

        private void SubscribeToObservables()
        {
            // Each VisibleRegion change shows the search-area button, except during an internal
            // move or while HideSearchAreaButton is true.
            MapView.GetPropertyChangedObservable(nameof(MapView.VisibleRegion))
                   .Where(_ => !_isInternalNavigate.Value && !HideSearchAreaButton)
                   .AsyncSubscribe(_ => FireAndForget(() => SearchAreaButton.IsVisible = true))
                   .DisposeWith(_disposable);

            // Only completion matters here: emitted values are ignored and
            // OnMapReadyCompletedAsync starts once MapReadyObservable completes.
            MapView.MapReadyObservable
                   .Subscribe(_ => { }, () => FireTaskAndForget(OnMapReadyCompletedAsync))
                   .DisposeWith(_disposable);
        }

        /// <summary>
        /// Initial navigation once the map is ready; the whole sequence runs with
        /// _isInternalNavigate set, so none of its region changes reveal the search-area button.
        /// </summary>
        private async Task OnMapReadyCompletedAsync()
        {
            _isInternalNavigate.Value = true;

            // Waits 100 ms before moving to the default position.
            await DelayAsync(TimeSpan.FromMilliseconds(100));

            await GoToDefaultPositionAsync();

            // Polls every 10 ms on the default scheduler until the map reports a region, so
            // VisibleArea is not assigned null on this path.
            await Observable.Interval(TimeSpan.FromMilliseconds(10), Scheduler.Default)
                            .FirstAsync(_ => MapView.VisibleRegion is not null)
                            .ToTask();

            VisibleArea = MapView.VisibleRegion;
            // Leaves the button hidden after the initial navigation, so the first area is treated
            // as already searched.
            SearchAreaButton.IsVisible = false;

            _isInternalNavigate.Value = false;
        }

        private void OnSearchButtonCommand()
        {
            SearchAreaButton.IsVisible = false;
            // VisibleArea is bound one-way-to-source, so this assignment is how the search request
            // reaches the bound consumer.
            VisibleArea = MapView.VisibleRegion;
        }

        /// <summary>
        /// Uses the MoveToRegionAsync overload without a distance, unlike GoToDefaultPositionAsync,
        /// which passes 20 km.
        /// </summary>
        private async Task OnMapCenterCommandAsync() => await MapView.MoveToRegionAsync(CurrentUserPosition);

        private void OnLocationsChanged() => FireTaskAndForget(UpdateLocationsPinsAsync);

        /// <summary>
        /// Rebuilds every pin; the ??= assignments await an image load only for fields still null,
        /// so images are loaded once and reused.
        /// </summary>
        private async Task UpdateLocationsPinsAsync()
        {
            _pinSubscriptions.Clear();

            _mapMarkerBytes ??= await ImageTools.ConvertEmbeddedImageToBytesAsync(PngPaths.MapMarker);
            _selectedMapMarkerBytes ??= await ImageTools.ConvertEmbeddedImageToBytesAsync(PngPaths.SelectedMapMarker);
            _favoriteMapMarkerBytes ??= await ImageTools.ConvertEmbeddedImageToBytesAsync(PngPaths.FavoriteMapMarker);

            await MapView.UpdatePinsAsync(GetCustomPins());
        }

        private IEnumerable<CustomPin> GetCustomPins()
        {
            // Disposes subscriptions of the previous pins before GetCustomPin adds new ones;
            // Select is lazy, so GetCustomPin and its subscriptions run when UpdatePinsAsync
            // enumerates the sequence.
            _pinSubscriptions.Clear();

            return Locations.Select(GetCustomPin);
        }

        private CustomPin GetCustomPin(SolbeLioLocationModel location)
        {
            // Copies the location's coordinates into a Xamarin Position; Label falls back to a new
            // random GUID when FriendlyName is null or empty, while Name keeps FriendlyName
            // unchanged.
            var pin = new CustomPin
            {
                Type = PinType.Place,
                Position = new Position(location.Position.Latitude, location.Position.Longitude),
                Location = location,
                Name = location.FriendlyName,
                Label = string.IsNullOrEmpty(location.FriendlyName) ? Guid.NewGuid().ToString() : location.FriendlyName,
                MapMarker = _mapMarkerBytes,
                SelectedMapMarker = _selectedMapMarkerBytes,
                FavoriteMapMarker = _favoriteMapMarkerBytes
            };

            // Forwards the pin's MarkerClicked events to OnMarkerClicked; disposing the
            // subscription removes the event handler.
            Observable.FromEventPattern<PinClickedEventArgs>(ev => pin.MarkerClicked += ev, ev => pin.MarkerClicked -= ev)
                      .Subscribe(args => OnMarkerClicked((CustomPin)args.Sender, args.EventArgs))
                      .DisposeWith(_pinSubscriptions);

            // Reacts only when IsSelectedOnMap becomes true; a change to false is filtered out and
            // does not move the map.
            location.GetPropertyChangedObservable(nameof(SolbeLioLocationModel.IsSelectedOnMap))
                    .Select(_ => location)
                    .Where(selectedLocation => selectedLocation.IsSelectedOnMap)
                    .SubscribeTask((selectedLocation, _) => OnLocationSelectedOnMapAsync(selectedLocation))
                    .DisposeWith(_pinSubscriptions);

            return pin;
        }

        private async Task OnLocationSelectedOnMapAsync(SolbeLioLocationModel selectedLocation)
        {
            _isInternalNavigate.Value = true;

            // Centers 0.0005 degrees of latitude north of the pin, about 55 m; for example,
            // latitude 48.1000 becomes 48.1005 with longitude unchanged.
            await MapView.MoveToRegionAsync(new Position(selectedLocation.Position.Latitude + 0.0005, selectedLocation.Position.Longitude));

            _isInternalNavigate.Value = false;
        }

        private async Task GoToDefaultPositionAsync()
        {
            // No navigation while the permission status is still the initial one.
            if (GeolocationPermissionStatus is StoresPageGeolocationPermissionStatus.InitialStatus)
            {
                return;
            }

            // Granted centers on the user's position; any other non-initial status centers on
            // DefaultPosition, both with a 20 km distance.
            await MapView.MoveToRegionAsync(GeolocationPermissionStatus is StoresPageGeolocationPermissionStatus.Granted
                                                ? CurrentUserPosition
                                                : DefaultPosition,
                                            Distance.FromKilometers(20));
        }

        private void OnMarkerClicked(CustomPin customPin, PinClickedEventArgs args)
        {
            // Suppresses the platform info window so a tap only triggers selection.
            args.HideInfoWindow = true;

            // With no command bound, or CanExecute returning false, the click does nothing beyond
            // hiding the info window.
            if (SelectLocationCommand?.CanExecute(customPin.Location) ?? false)
            {
                SelectLocationCommand.Execute(customPin.Location);
            }
        }

        private void OnGeolocationPermissionStatusChanged(StoresPageGeolocationPermissionStatus geolocationPermissionStatus)
        {
            // Only a change to Granted triggers navigation; other statuses are ignored here.
            if (geolocationPermissionStatus is StoresPageGeolocationPermissionStatus.Granted)
            {
                FireTaskAndForget(OnGeolocationPermissionGrantedAsync);
            }
        }

        /// <summary>
        /// Moves to the user's position with _isInternalNavigate set, then publishes the resulting
        /// region as the new VisibleArea.
        /// </summary>
        private async Task OnGeolocationPermissionGrantedAsync()
        {
            _isInternalNavigate.Value = true;
            await GoToDefaultPositionAsync();
            VisibleArea = MapView.VisibleRegion;
            _isInternalNavigate.Value = false;
        }

        /// <summary>
        /// Applies the visibility change on the main thread; the button is visible exactly when
        /// HideSearchAreaButton is false.
        /// </summary>
        private void OnHideSearchAreaButtonChanged() => NORRATEC.Extensions.Fundamentals.Dispatcher.BeginInvokeOnMainThread(() => SearchAreaButton.IsVisible = !HideSearchAreaButton);
    }
}
