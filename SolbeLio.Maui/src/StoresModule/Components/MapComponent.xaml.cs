/*
 * Wraps a map view so that a page can bind to it: it shows pins for either all locations or only
 * the favourite ones, moves the camera in response to bound inputs, and writes the visible region
 * back to the binding source. Each time the view loads, SubscribeToObservables wires up the map's
 * region and ready events and the location collection, then builds the pins. _isInternalNavigate
 * is set to true around moves the component makes itself. This keeps the search-area button for
 * the user's own panning. Each pin's selection subscription lives in _pinSubscriptions, which is
 * emptied on every pin rebuild and on unload.
 */
using BusinessLogic.Interfaces;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Maui.Behaviors;
using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;
using ReactiveUI;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.StoresModule.Enums;
using SolbeLio.StoresModule.Models;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.Abstractions.Utilities;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.StoresModule.Components;

public partial class MapComponent : ContentView
{
    #region fields

    /// <summary>
    /// The default NotGranted makes GoToDefaultPositionAsync do nothing until the bound status
    /// changes. On a change, the tuple's third item is handed to
    /// OnGeolocationPermissionStatusChanged, which acts only on Granted.
    /// </summary>
    public static readonly BindableProperty GeolocationPermissionStatusProperty = BindablePropertyExtensions
        .CreateBindableProperty<MapComponent, StoresPageGeolocationPermissionStatus>(
            host => host.GeolocationPermissionStatus,
            StoresPageGeolocationPermissionStatus.NotGranted,
            BindingMode.OneWay,
            propertyChanged: (tuple) => tuple.Item1.OnGeolocationPermissionStatusChanged(tuple.Item3));

    public static readonly BindableProperty CurrentUserPositionProperty = BindablePropertyExtensions
        .CreateBindableProperty<MapComponent, Location?>(
            view => view.CurrentUserPosition,
            null,
            BindingMode.OneWay);

    /// <summary>
    /// Must be set before the view loads, because SubscribeToObservables dereferences it with the
    /// null-forgiving operator.
    /// </summary>
    public static readonly BindableProperty LocationsProperty = BindablePropertyExtensions
        .CreateCollectionBindableProperty<MapComponent, ConcurrentObservableList<SolbeLioLocationModel>?>(
            nameof(Locations),
            null!,
            BindingMode.OneWay);

    public static readonly BindableProperty FavouriteLocationsProperty = BindablePropertyExtensions
        .CreateBindableProperty<MapComponent, IEnumerable<SolbeLioLocationModel>?>(
            nameof(FavouriteLocations),
            null!,
            BindingMode.OneWay);

    /// <summary>
    /// The component writes this value and the binding source reads it. It is written after the
    /// camera is first placed, when the search button is tapped, after permission is granted, and
    /// when a region search has no position.
    /// </summary>
    public static readonly BindableProperty VisibleAreaProperty = BindablePropertyExtensions
        .CreateOneWayToSourceBindableProperty<MapComponent, MapSpan?>(
            view => view.VisibleArea,
            null);

    public static readonly BindableProperty DefaultPositionProperty = BindablePropertyExtensions
        .CreateBindableProperty<MapComponent, Location?>(
            view => view.DefaultPosition,
            null,
            BindingMode.OneWay);

    public static readonly BindableProperty SelectLocationCommandProperty = BindablePropertyExtensions
        .CreateBindableProperty<MapComponent, RelayCommand<SolbeLioLocationModel>?>(
            view => view.SelectLocationCommand,
            null,
            BindingMode.OneWay);

    public static readonly BindableProperty HideSearchAreaButtonProperty = BindablePropertyExtensions
        .CreateBindableProperty<MapComponent, bool>(
            view => view.HideSearchAreaButton,
            false,
            BindingMode.OneWay,
            propertyChanged: tuple => tuple.Item1.OnHideSearchAreaButtonChanged());

    public static readonly BindableProperty IsMapNavigatingProperty = BindablePropertyExtensions
        .CreateBindableProperty<MapComponent, bool>(
            view => view.IsMapNavigating,
            false,
            BindingMode.OneWayToSource);

    /// <summary>
    /// Any change, on or off, rebuilds the pins from FavouriteLocations or from Locations.
    /// </summary>
    public static readonly BindableProperty IsFavoriteSwitchTurnedOnProperty = BindablePropertyExtensions
        .CreateBindableProperty<MapComponent, bool>(
            view => view.IsFavoriteSwitchTurnedOn,
            false,
            propertyChanged: tuple => tuple.Item1.OnLocationsChanged());

    public static readonly BindableProperty SearchRegionProperty =
        BindablePropertyExtensions.CreateBindableProperty<MapComponent, RegionSearchModel?>(
            view => view.SearchRegion,
            null,
            propertyChanged: tuple => tuple.Item1.OnRegionSearchModelChanged(tuple.Item3));

    /// <summary>
    /// Cleared on unload and filled again on load.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Holds one IsSelectedOnMap subscription per pin, so that replacing the pins can drop all the
    /// old ones at once.
    /// </summary>
    private readonly CompositeDisposable _pinSubscriptions;
    /// <summary>
    /// True while the component moves the camera itself. The VisibleRegion subscription checks it
    /// so those moves don't show the search button.
    /// </summary>
    private readonly InterlockedBool _isInternalNavigate;

    #endregion

    #region properties

    public StoresPageGeolocationPermissionStatus GeolocationPermissionStatus
    {
        get => (StoresPageGeolocationPermissionStatus)GetValue(GeolocationPermissionStatusProperty);
        set => SetValue(GeolocationPermissionStatusProperty, value);
    }

    public Location? CurrentUserPosition
    {
        get => (Location?)GetValue(CurrentUserPositionProperty);
        set => SetValue(CurrentUserPositionProperty, value);
    }

    public ConcurrentObservableList<SolbeLioLocationModel>? Locations
    {
        get => (ConcurrentObservableList<SolbeLioLocationModel>?)GetValue(LocationsProperty);
        set => SetValue(LocationsProperty, value);
    }

    public IEnumerable<SolbeLioLocationModel>? FavouriteLocations
    {
        get => (IEnumerable<SolbeLioLocationModel>?)GetValue(FavouriteLocationsProperty);
        set => SetValue(FavouriteLocationsProperty, value);
    }

    public MapSpan? VisibleArea
    {
        get => (MapSpan?)GetValue(VisibleAreaProperty);
        set => SetValue(VisibleAreaProperty, value);
    }

    public double MapLogoBottomPadding
    {
        get => MapView.MapLogoBottomPadding;
        set => MapView.MapLogoBottomPadding = value;
    }

    public Location? DefaultPosition
    {
        get => (Location?)GetValue(DefaultPositionProperty);
        set => SetValue(DefaultPositionProperty, value);
    }

    public RelayCommand<SolbeLioLocationModel>? SelectLocationCommand
    {
        get => (RelayCommand<SolbeLioLocationModel>?)GetValue(SelectLocationCommandProperty);
        set => SetValue(SelectLocationCommandProperty, value);
    }

    public bool HideSearchAreaButton
    {
        get => (bool)GetValue(HideSearchAreaButtonProperty);
        set => SetValue(HideSearchAreaButtonProperty, value);
    }

    public bool IsMapNavigating
    {
        get => (bool)GetValue(IsMapNavigatingProperty);
        set => SetValue(IsMapNavigatingProperty, value);
    }

    public bool IsFavoriteSwitchTurnedOn
    {
        get => (bool)GetValue(IsFavoriteSwitchTurnedOnProperty);
        set => SetValue(IsFavoriteSwitchTurnedOnProperty, value);
    }

    public RegionSearchModel? SearchRegion
    {
        get => (RegionSearchModel)GetValue(SearchRegionProperty);
        set => SetValue(SearchRegionProperty, value);
    }
    #endregion

    #region constructors

    /// <summary>
    /// InitializeComponent must run first so the named elements exist. The collections must exist
    /// before the behavior receives _disposable.
    /// </summary>
    public MapComponent()
    {
        InitializeComponent();
        _isInternalNavigate = new InterlockedBool(false);
        _disposable = [];
        _pinSubscriptions = [];

        SearchButtonTapGestureRecognizer.Command = new Command(OnSearchButtonCommand);
        MapCenterTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(OnMapCenterCommandAsync);
        // The behavior is given _disposable along with SubscribeToObservables, which it calls to
        // subscribe again on each load.
        Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
    }

    #endregion

    #region methods

    private void SubscribeToObservables()
    {
        // Every region change not caused by the component shows the search button, unless
        // HideSearchAreaButton is set. The visibility is set on the main thread.
        MapView.GetPropertyChangedObservable(nameof(CustomMap.VisibleRegion))
            .Where(_ => !_isInternalNavigate.Value && !HideSearchAreaButton)
            .AsyncSubscribe(_ => MitarelCoreStatics.AsyncHelper.FireAndForget(() => SearchAreaButton.IsVisible = true, AsyncMode.MainThread))
            .DisposeWith(_disposable);

        // Only completion of MapReadyObservable matters, so the camera is positioned once per load,
        // after the map is ready.
        MapView.MapReadyObservable
            .Subscribe(_ => { }, () => MitarelCoreStatics.AsyncHelper.FireTaskAndForget(OnMapReadyCompletedAsync))
            .DisposeWith(_disposable);

        // Any add, remove or replace in Locations rebuilds all the pins.
        Locations!.CollectionChangedObservable
            .Subscribe(_ => OnLocationsChanged())
            .DisposeWith(_disposable);

        // The pins' subscriptions end on unload but their container stays usable, as the map does
        // (its page disposes it), and the pins are rebuilt with new ones on each load.
        Disposable.Create(_pinSubscriptions.Clear).DisposeWith(_disposable);
        // Builds the pins straight away, so they match the current Locations without waiting for a
        // collection change.
        OnLocationsChanged();
    }

    /// <summary>
    /// Places the camera once per load, with the flag raised so the move doesn't show the search
    /// button. It then polls every 10 ms until the map reports a VisibleRegion. This avoids
    /// publishing a null area.
    /// </summary>
    private async Task OnMapReadyCompletedAsync()
    {
        _isInternalNavigate.Value = true;
        await AsyncStatics.DelayAsync(TimeSpan.FromMilliseconds(100));

        await GoToDefaultPositionAsync();

        await Observable.Interval(TimeSpan.FromMilliseconds(10), Scheduler.Default)
            .FirstAsync(_ => MapView.VisibleRegion is not null).ToTask();

        VisibleArea = MapView.VisibleRegion;
        // Leaves the first published area with no search prompt pending.
        SearchAreaButton.IsVisible = false;
        _isInternalNavigate.Value = false;
    }

    /// <summary>
    /// The user asked to search the shown area, so the current region is published and the prompt
    /// hidden.
    /// </summary>
    private void OnSearchButtonCommand()
    {
        SearchAreaButton.IsVisible = false;
        VisibleArea = MapView.VisibleRegion;
    }

    /// <summary>
    /// Not flagged as internal, so the resulting region change can show the search button.
    /// </summary>
    private Task OnMapCenterCommandAsync() => MapView.MoveToRegionAsync(CurrentUserPosition);

    /// <summary>
    /// Called on collection changes, on favourite switch changes and on each load. It does not wait
    /// for the rebuild to finish.
    /// </summary>
    private void OnLocationsChanged()
    {
        MitarelCoreStatics.AsyncHelper.FireTaskAndForget(UpdateLocationsPinsAsync);
    }

    /// <summary>
    /// GetCustomPins runs inside the main-thread call. Because Select is deferred, each pin and its
    /// subscription is created only when UpdatePinsAsync enumerates the sequence.
    /// </summary>
    private async Task UpdateLocationsPinsAsync()
    {
        await MainThread
            .InvokeOnMainThreadAsync(() => MapView.UpdatePinsAsync(GetCustomPins()));
    }

    private IEnumerable<CustomPin> GetCustomPins()
    {
        // Disposes the subscriptions of the previous pins before new ones are added. Clear leaves
        // the container usable.
        _pinSubscriptions.Clear();

        var locations = IsFavoriteSwitchTurnedOn
            ? FavouriteLocations
            : Locations;

        // The chosen source must be non-null, so FavouriteLocations is required whenever the
        // switch is on.
        return locations!.Select(GetCustomPin);
    }

    private CustomPin GetCustomPin(SolbeLioLocationModel location)
    {
        // Name keeps FriendlyName as it is. Label falls back to a fresh GUID when FriendlyName is
        // null or empty, so the label is never empty.
        var pin = new CustomPin
        {
            Type = PinType.Place,
            Location = new Location(location.Position.Latitude, location.Position.Longitude),
            SolbeLioLocation = location,
            Name = location.FriendlyName!,
            Label = string.IsNullOrEmpty(location.FriendlyName) ? Guid.NewGuid().ToString() : location.FriendlyName
        };

        // The lambda captures the pin, so a click passes that pin's location to
        // SelectLocationCommand.
        pin.ClickedCommand = new RelayCommand(() => OnMarkerClicked(pin));

        // Reacts only when the location's IsSelectedOnMap changes to true; clearing it does
        // nothing. The subscription ends at the next rebuild or unload.
        location
            .GetPropertyChangedObservable(nameof(SolbeLioLocationModel.IsSelectedOnMap))
            .Select(_ => location)
            .Where(selectedLocation => selectedLocation.IsSelectedOnMap)
            .SubscribeTask((selectedLocation, _) => OnLocationSelectedOnMapAsync(selectedLocation))
            .DisposeWith(_pinSubscriptions);

        return pin;
    }

    /// <summary>
    /// Centres slightly north of the selected location. For example, latitude 48.1000 becomes
    /// 48.1005 and longitude stays the same. That is about 55 m, since one degree of latitude is
    /// about 111 km. The flag keeps this move from showing the search button.
    /// </summary>
    private async Task OnLocationSelectedOnMapAsync(ILocationModel selectedLocation)
    {
        _isInternalNavigate.Value = true;

        await MapView.MoveToRegionAsync(new Location(
            selectedLocation.Position.Latitude + 0.0005,
            selectedLocation.Position.Longitude));

        _isInternalNavigate.Value = false;
    }

    /// <summary>
    /// NotGranted leaves the camera where it is. Granted uses the user's position, and any other
    /// status uses DefaultPosition. In both cases the view has a 20 km radius.
    /// </summary>
    private async Task GoToDefaultPositionAsync()
    {
        if (GeolocationPermissionStatus == StoresPageGeolocationPermissionStatus.NotGranted)
            return;

        var position = GeolocationPermissionStatus == StoresPageGeolocationPermissionStatus.Granted
            ? CurrentUserPosition
            : DefaultPosition;

        await MapView.MoveToRegionAsync(position, Distance.FromKilometers(20));
    }

    /// <summary>
    /// Runs only if a command is bound and it accepts this pin's location.
    /// </summary>
    private void OnMarkerClicked(CustomPin customPin)
    {
        if (SelectLocationCommand?.CanExecute(customPin.SolbeLioLocation) is true)
            SelectLocationCommand.Execute(customPin.SolbeLioLocation);
    }

    /// <summary>
    /// Only a change to Granted moves the map; every other status is ignored here.
    /// </summary>
    private void OnGeolocationPermissionStatusChanged(StoresPageGeolocationPermissionStatus geolocationPermissionStatus)
    {
        if (geolocationPermissionStatus == StoresPageGeolocationPermissionStatus.Granted)
            MitarelCoreStatics.AsyncHelper.FireTaskAndForget(OnGeolocationPermissionGrantedAsync);
    }

    /// <summary>
    /// Moves to the user and publishes the resulting region, all under the flag so no search prompt
    /// appears.
    /// </summary>
    private async Task OnGeolocationPermissionGrantedAsync()
    {
        _isInternalNavigate.Value = true;
        await GoToDefaultPositionAsync();
        VisibleArea = MapView.VisibleRegion;
        _isInternalNavigate.Value = false;
    }

    /// <summary>
    /// A null region, or one with no position, publishes the current region without moving.
    /// Otherwise the map moves to a 20 km view around the position. That move is not flagged, so it
    /// can show the search button.
    /// </summary>
    private void OnRegionSearchModelChanged(RegionSearchModel? selectedRegion)
    {
        NorratecPosition? position = selectedRegion?.Position;

        if (position is null)
        {
            VisibleArea = MapView.VisibleRegion;
            return;
        }

        MitarelCoreStatics.AsyncHelper.FireTaskAndForget(() =>
            MapView.MoveToRegionAsync(
                new Location(position.Latitude, position.Longitude),
                Distance.FromKilometers(20)));
    }

    /// <summary>
    /// A bound change can come from any thread, so the button's visibility is set on the main
    /// thread.
    /// </summary>
    private void OnHideSearchAreaButtonChanged()
    {
        MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() => SearchAreaButton.IsVisible = !HideSearchAreaButton);
    }

    #endregion
}
