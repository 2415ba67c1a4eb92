/*
 * Backs a popup that lists stores and shows them on a map, filtered by what the user chooses and
 * by the visible map area, and closes with the chosen store. Locations from the location service
 * are held in a master list; a merged stream of triggers (filter toggles, map moves, search text,
 * permission changes, brand selection, region search) recomputes the visible subset into
 * Locations. A separate set of streams keeps EmptyCollectionReason up to date as bit flags, so the
 * view can tell why the list is empty. All subscriptions are tied to one composite disposable that
 * Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.DTO.Enums;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using ReactiveUI;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.StoresModule.DesignModels;
using SolbeLio.StoresModule.Enums;
using SolbeLio.StoresModule.Extensions;
using SolbeLio.StoresModule.Interfaces;
using SolbeLio.StoresModule.Models;
using SolbeLio.StoresModule.NavigationModels;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Extensions;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;
using ApiService.Services.Subjects;
using INorratecOrderTypeModel = BusinessLogic.Interfaces.FutureOrdering.INorratecOrderTypeModel;

namespace SolbeLio.StoresModule.ViewModels;

/// <summary>
/// View model for the stores popup. Its result is a StoresPopupResultModel holding the store the
/// user chose to order from. InitializeAsync can narrow the locations to one order type after
/// construction.
/// </summary>
public sealed class StoresViewModel : NorratecPopupViewModelBase<StoresPopupResultModel>, IInitializeWith<StoresPopupNavigationalModel>, IDisposable
{
    /// <summary>
    /// Holds every long-lived subscription made by this view model. Dispose releases them all in
    /// one call.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly SolbeLioMemberSubject _memberSubject;
    private readonly IGeoLocationService _geoLocationService;
    private readonly ISolbeLioMemberService _memberService;
    /// <summary>
    /// Master list of all loaded locations, optionally narrowed to one order type. Locations is
    /// always filtered out of this list and never loaded directly from the service.
    /// </summary>
    private readonly ConcurrentObservableList<SolbeLioLocationModel> _allLocations;
    private readonly ISolbeLioLoyaltyAppService _solbeLioLoyaltyAppService;
    private readonly ISolbeLioInstanceSettings _instanceSettings;
    private readonly IMitarelAnalyticsService _mitarelAnalyticsService;
    private readonly ISolbeLioLocationService _solbeLioLocationService;
    private readonly IPlatformService _platformService;
    private readonly LoyaltyAppSubject _loyaltyAppSubject;
    /// <summary>
    /// Built lazily by WhenShouldUpdateLocationsList and cached so the merged trigger stream is
    /// only composed once.
    /// </summary>
    private IObservable<bool>? _whenShouldUpdateLocationsList;
    private bool _isDisposed;
    /// <summary>
    /// The current GetLocations subscription, kept separately so it can be replaced when an order
    /// type filter is applied.
    /// </summary>
    private IDisposable? _locationSubscriptionDisposable;

    private NorratecMapSpan _visibleArea;
    private NorratecPosition _defaultPosition;
    private NorratecPosition _currentPosition;
    private LocationListEmptyReason _emptyCollectionReason;
    private bool _showOnlyFavoriteLocations;
    private string _textToSearch;
    private bool _isMobileOrderSelected;
    private bool _isMapNavigating;
    private bool _isOpenNowSelected;
    private bool _isFutureOrderingSelected;
    private bool _isMemberLogged;
    private StoresPageGeolocationPermissionStatus _geolocationPermissionStatus;
    /// <summary>
    /// Assigned once the virtual brands stream first emits. Fits reads it on every filter pass.
    /// </summary>
    private IEnumerable<VirtualBrandDesignModel> _virtualBrands;
    private RegionSearchModel? _searchRegion;

    public StoresViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ISolbeLioInstanceSettings solbeLioInstanceSettings,
        SolbeLioMemberSubject memberSubject,
        IGeoLocationService geoLocationService,
        ISolbeLioMemberService memberService,
        ISolbeLioLoyaltyAppService solbeLioLoyaltyAppService,
        ISolbeLioInstanceSettings instanceSettings,
        IMitarelAnalyticsService mitarelAnalyticsService,
        ISolbeLioLocationService solbeLioLocationService,
        IPlatformService platformService,
        LoyaltyAppSubject loyaltyAppSubject)
        : base(navigationService, popupService)
    {
        _memberSubject = memberSubject;
        _geoLocationService = geoLocationService;
        _memberService = memberService;
        _solbeLioLoyaltyAppService = solbeLioLoyaltyAppService;
        _instanceSettings = instanceSettings;
        _mitarelAnalyticsService = mitarelAnalyticsService;
        _solbeLioLocationService = solbeLioLocationService;
        _platformService = platformService;
        _loyaltyAppSubject = loyaltyAppSubject;
        // The composite disposable must exist before SubscribeToObservables runs, because every
        // subscription is added to it.
        _disposable = new CompositeDisposable();
        HideVirtualBrandsOnDashboard = solbeLioInstanceSettings.HideVirtualBrandsOnDashboard;
        _allLocations = new ConcurrentObservableList<SolbeLioLocationModel>();
        // The list starts empty, so the starting reason is NoStoresFound until the Locations
        // collection changes.
        EmptyCollectionReason = LocationListEmptyReason.NoStoresFound;
        DefaultPosition = new NorratecPosition(solbeLioInstanceSettings.DefaultMapLatitude,
            solbeLioInstanceSettings.DefaultMapLongitude);

        TextToSearch = string.Empty;

        // Locations must be created before SubscribeToObservables, which subscribes to its
        // collection changes.
        Locations = new ConcurrentObservableList<SolbeLioLocationModel>();

        ShowStoreDetailsCommand = new AsyncRelayCommand<SolbeLioLocationModel>(ShowStoreDetailsAsync);
        OrderFromSelectedLocationCommand = new RelayCommand<SolbeLioLocationModel>(OnOrderFromSelectedLocationCommand);
        RedirectToSignInCommand = new AsyncRelayCommand(RedirectToSignInAsync);
        EnableLocationServicesCommand = new RelayCommand(EnableLocationServices);
        ToggleFavoriteStoreCommand = new AsyncRelayCommand<SolbeLioLocationModel>(ToggleFavoriteStoreAsync);
        SelectLocationCommand = new RelayCommand<SolbeLioLocationModel>(OnSelectLocationCommand);
        SelectVirtualBrandCommand = new RelayCommand<VirtualBrandDesignModel>(OnSelectVirtualBrandCommand);
        RegionSearchCommand = new AsyncRelayCommand(OnSearchClickedAsync);
        TurnFavouriteSwitchCommand = new RelayCommand(OnTurnFavoriteSwitch);
        RemoveSearchRegionCommand = new RelayCommand(OnRemoveSearchRegionCommand);

        // Runs last so every field, command and collection it reads has already been assigned.
        SubscribeToObservables();
    }

    public bool HideVirtualBrandsOnDashboard { get; }

    #region Properties

    /// <summary>
    /// The filtered, sorted subset of _allLocations that the view shows. SetVisibleLocations
    /// replaces its contents only when the order of LocationNo values changes.
    /// </summary>
    public ConcurrentObservableList<SolbeLioLocationModel> Locations { get; }

    /// <summary>
    /// The null-conditional chain makes this false when the app value or its settings are missing.
    /// With no settings, the inner call yields null, its negation stays null, and null == true is
    /// false. It is true only when a non-empty Maps key is present.
    /// </summary>
    public bool HasRegionSearch => !_loyaltyAppSubject.Value?.AppSettings?.GoogleMapsApiKey.IsNullOrEmpty() == true;

    /// <summary>
    /// Computed from the master list, not the visible list, on every read. Changes to IsFavorite
    /// are only seen by the view after a FavoriteLocations change notification is raised.
    /// </summary>
    public IEnumerable<SolbeLioLocationModel> FavoriteLocations => _allLocations.Where(location => location.IsFavorite);

    public SolbeLioLocationModel? SelectedLocation => Locations.FirstOrDefault(location => location.IsSelectedOnMap);

    /// <summary>
    /// Merges every event that should recompute the visible list. Changes to the master list are
    /// throttled by 100 ms so bursts of collection changes collapse into one update. Each source is
    /// mapped to true, so only the moment of emission matters.
    /// </summary>
    private IObservable<bool> WhenShouldUpdateLocationsList
        => _whenShouldUpdateLocationsList ?? (_whenShouldUpdateLocationsList = WhenUserInteracts().MergeMany(
            WhenAllLocationsChanged().Throttle(TimeSpan.FromMilliseconds(100)),
            WhenVirtualBrandsChangedOrFilteredBy(),
            _geoLocationService.LocationPermissionGrantedObservable.Select(_ => true),
            WhenCanFilterFavoritesChanged(),
            WhenSearchRegionChanged()));

    public NorratecMapSpan? VisibleArea
    {
        get => _visibleArea;
        set => SetProperty(ref _visibleArea, value);
    }

    public NorratecPosition DefaultPosition
    {
        get => _defaultPosition;
        private set => SetProperty(ref _defaultPosition, value);
    }

    public NorratecPosition? CurrentPosition
    {
        get => _currentPosition;
        private set => SetProperty(ref _currentPosition, value);
    }

    public LocationListEmptyReason EmptyCollectionReason
    {
        get => _emptyCollectionReason;
        private set => SetProperty(ref _emptyCollectionReason, value);
    }

    /// <summary>
    /// The extra callback raises a FavoriteLocations change when the switch is turned on, so the
    /// favourites view reloads.
    /// </summary>
    public bool ShowOnlyFavoriteLocations
    {
        get => _showOnlyFavoriteLocations;
        set => SetProperty(ref _showOnlyFavoriteLocations, value, OnShowOnlyFavoriteLocationsChanged);
    }

    public string TextToSearch
    {
        get => _textToSearch;
        set => SetProperty(ref _textToSearch, value);
    }

    public bool IsMobileOrderSelected
    {
        get => _isMobileOrderSelected;
        set => SetProperty(ref _isMobileOrderSelected, value);
    }

    public bool IsMapNavigating
    {
        get => _isMapNavigating;
        set => SetProperty(ref _isMapNavigating, value);
    }

    public bool IsOpenNowSelected
    {
        get => _isOpenNowSelected;
        set => SetProperty(ref _isOpenNowSelected, value);
    }

    public bool IsFutureOrderingSelected
    {
        get => _isFutureOrderingSelected;
        set => SetProperty(ref _isFutureOrderingSelected, value);
    }

    /// <summary>
    /// Raises a FavoriteLocations change as well, because whether favourites are shown depends on
    /// the member being logged in.
    /// </summary>
    public bool IsMemberLogged
    {
        get => _isMemberLogged;
        private set
        {
            SetProperty(ref _isMemberLogged, value);
            OnPropertyChanged(nameof(FavoriteLocations));
        }
    }

    public StoresPageGeolocationPermissionStatus GeolocationPermissionStatus
    {
        get => _geolocationPermissionStatus;
        private set => SetProperty(ref _geolocationPermissionStatus, value);
    }

    public IEnumerable<VirtualBrandDesignModel> VirtualBrands
    {
        get => _virtualBrands;
        private set => SetProperty(ref _virtualBrands, value);
    }

    public RegionSearchModel? SearchRegion
    {
        get => _searchRegion;
        private set => SetProperty(ref _searchRegion, value);
    }

    #endregion Properties

    #region Commands

    public ICommand RedirectToSignInCommand { get; }
    public ICommand EnableLocationServicesCommand { get; }
    public IAsyncRelayCommand<SolbeLioLocationModel> ToggleFavoriteStoreCommand { get; }
    public IAsyncRelayCommand<SolbeLioLocationModel> ShowStoreDetailsCommand { get; }
    public RelayCommand<SolbeLioLocationModel> OrderFromSelectedLocationCommand { get; }
    public RelayCommand<SolbeLioLocationModel> SelectLocationCommand { get; }
    public RelayCommand<VirtualBrandDesignModel> SelectVirtualBrandCommand { get; }
    public IAsyncRelayCommand RegionSearchCommand { get; }
    public ICommand TurnFavouriteSwitchCommand { get; }
    public ICommand RemoveSearchRegionCommand { get; }

    #endregion Commands

    #region Base methods

    /// <summary>
    /// Sets the permission status at once, without waiting for the permission stream. When the
    /// navigation model carries an order type id, the locations are subscribed again, filtered to
    /// that type. Without an id, the unfiltered subscription made in the constructor stays in
    /// place.
    /// </summary>
    public async Task InitializeAsync(StoresPopupNavigationalModel navigationalModel)
    {
        var hasLocationPermission = await _geoLocationService.HasGeolocationPermissionsAsync();
        GeolocationPermissionStatus = hasLocationPermission
            ? StoresPageGeolocationPermissionStatus.Granted
            : StoresPageGeolocationPermissionStatus.NotGranted;

        if (navigationalModel.SelectedOrderTypeId.HasValue)
        {
            RefreshGetLocationsSubscription(navigationalModel.SelectedOrderTypeId);
        }
    }

    #endregion Base methods

    #region Private

    /// <summary>
    /// Wires up every stream the view model reacts to. Order matters here: the locations
    /// subscription is started before the update pipeline so the pipeline finds data to filter.
    /// </summary>
    private void SubscribeToObservables()
    {
        _memberSubject
            .Subscribe(member =>
            {
                IsMemberLogged = member.IsMemberLogged();
            })
            .DisposeWith(_disposable);

        RefreshGetLocationsSubscription();

        // These streams do their work inside Select through SetEmptyCollectionReason, so the bare
        // Subscribe only keeps them alive.
        CheckUserSignedOutReason()
            .MergeMany(
                CheckNoFavoritesReason(),
                WhenLocationPermissionChangedCheckIfGranted())
            .Subscribe()
            .DisposeWith(_disposable);

        // Pairs the latest permission info with the latest position. Permission is reported as
        // Granted only once a position has arrived, while a loss of permission passes through at
        // once. DistinctUntilChanged drops repeated permission info.
        _geoLocationService
            .LocationPermissionGrantedObservable
            .CombineLatest(
                _geoLocationService.ObserveCurrentLocation().Throttle(TimeSpan.FromMilliseconds(100)),
                (geolocationInfo, position) => new { GeolocationInfo = geolocationInfo, Position = position })
            .Where(tuple => !tuple.GeolocationInfo.HasGeolocationPermissions ||
                            tuple.GeolocationInfo.HasGeolocationPermissions && tuple.Position != null)
            .Select(tuple => tuple.GeolocationInfo)
            .DistinctUntilChanged()
            .AsyncSubscribe(geolocationInfo =>
            {
                GeolocationPermissionStatus = geolocationInfo.HasGeolocationPermissions
                    ? StoresPageGeolocationPermissionStatus.Granted
                    : StoresPageGeolocationPermissionStatus.NotGranted;
            })
            .DisposeWith(_disposable);

        // Null positions are dropped, so CurrentPosition keeps the last known value.
        _geoLocationService
            .ObserveCurrentLocation()
            .WhereNotNull()
            .Subscribe(position => { CurrentPosition = new NorratecPosition(position.Latitude, position.Longitude); })
            .DisposeWith(_disposable);

        // Each emission replaces the whole brand list with new design models, so earlier
        // selections are not carried over.
        _solbeLioLoyaltyAppService.GetVirtualBrands(_cancellationToken)
            .Subscribe(virtualBrands =>
            {
                VirtualBrands = new List<VirtualBrandDesignModel>(virtualBrands.Select(virtualBrand =>
                    new VirtualBrandDesignModel(virtualBrand)));
            })
            .DisposeWith(_disposable);

        // On every trigger, all map selections are cleared at once. The rebuild of the visible
        // list is throttled by 20 ms, so several triggers in a row cause one SetVisibleLocations
        // call.
        WhenShouldUpdateLocationsList
            .Do(_ =>
            {
                foreach (var location in _allLocations)
                {
                    location.IsSelectedOnMap = false;
                }
            })
            .Throttle(TimeSpan.FromMilliseconds(20))
            .AsyncSubscribe(_ =>
            {
                SetVisibleLocations();
            })
            .DisposeWith(_disposable);
        
        // Any change to the visible list sets or clears the NoStoresFound flag according to
        // whether the list is now empty.
        Locations
            .GetCollectionChangedObservable()
            .Subscribe(_ =>
            {
                SetEmptyCollectionReason(LocationListEmptyReason.NoStoresFound,
                    () => !Locations.Any());
            })
            .DisposeWith(_disposable);
    }

    /// <summary>
    /// Replaces the previous locations subscription so only one feeds _allLocations at a time.
    /// Without an order type every location is kept. With an id of 3, only locations whose
    /// OrderTypes contain an entry with Id 3 are kept.
    /// </summary>
    private void RefreshGetLocationsSubscription(int? orderTypeId = null)
    {
        _locationSubscriptionDisposable?.Dispose();
        _locationSubscriptionDisposable = _solbeLioLocationService
            .GetLocations(_cancellationToken)
            .Subscribe(locations =>
            {
                if (!orderTypeId.HasValue)
                {
                    _allLocations.ReplaceWith(locations);
                    return;
                }

                _allLocations.ReplaceWith(locations
                    .Where(location => location
                        .OrderTypes
                        .Any(orderType => orderType.Id == orderTypeId)).ToList()
                );
            })
            .DisposeWith(_disposable);
    }

    /// <summary>
    /// Clears the flag on the first favourite found if it differs from the tapped location, then
    /// lets the member service toggle the tapped one. After that, favourites are refreshed and the
    /// NoFavorites flag is checked again.
    /// </summary>
    private async Task ToggleFavoriteStoreAsync(SolbeLioLocationModel? selectedLocation)
    {
        var currentFavorite = _allLocations.FirstOrDefault(location => location.IsFavorite);

        if (currentFavorite is not null && currentFavorite != selectedLocation)
        {
            currentFavorite.IsFavorite = false;
        }

        await _memberService.ToggleFavouriteLocationAsync(selectedLocation!, _cancellationToken);

        CheckFavoriteLocationsEmpty();
    }

    /// <summary>
    /// Does nothing if the location is already selected or the map is still moving. Otherwise it
    /// marks only the tapped location as selected, in both the visible list and the favourites. The
    /// favourites come from the master list and can include items that are not visible.
    /// </summary>
    private void OnSelectLocationCommand(SolbeLioLocationModel selectedLocation)
    {
        if (selectedLocation.IsSelectedOnMap || IsMapNavigating)
            return;

        foreach (var location in Locations)
        {
            location.IsSelectedOnMap = location == selectedLocation;
        }

        foreach (var favoriteLocation in FavoriteLocations)
        {
            favoriteLocation.IsSelectedOnMap = favoriteLocation == selectedLocation;
        }

        // SelectedLocation is computed, so the view has to be told it changed.
        OnPropertyChanged(nameof(SelectedLocation));
    }

    private void OnShowOnlyFavoriteLocationsChanged()
    {  
        if (ShowOnlyFavoriteLocations)
        {
            OnPropertyChanged(nameof(FavoriteLocations));
        }
    }

    private async Task RedirectToSignInAsync()
    {
        await _popupService.ShowPopupAsync<LogInSignUpViewModel, LogInSignUpNavigationModel>(new LogInSignUpNavigationModel(LogInSignUpTab.LogIn));
    }

    /// <summary>
    /// Opens the store details popup and waits for its result. If an order was started there, this
    /// popup closes too and returns that store. Otherwise favourites are refreshed and the
    /// NoFavorites flag is checked again.
    /// </summary>
    private async Task ShowStoreDetailsAsync(SolbeLioLocationModel? store)
    {
        var popupResult = await _popupService.ShowPopupAsync<StoreDetailsViewModel, StoreDetailsNavigationModel, StoreDetailsResultModel>(new StoreDetailsNavigationModel(store));

        if (popupResult.OrderStarted)
        {
            ClosePopup(new StoresPopupResultModel(store));
        }
        else
        {
            CheckFavoriteLocationsEmpty();
        }
    }

    /// <summary>
    /// The NoFavorites flag is set only when a logged-in member filters by favourites and none
    /// exist. In every other case it is cleared.
    /// </summary>
    private void CheckFavoriteLocationsEmpty()
    {
        OnPropertyChanged(nameof(FavoriteLocations));

        SetEmptyCollectionReason(LocationListEmptyReason.NoFavorites, () => IsMemberLogged &&
                                                                            ShowOnlyFavoriteLocations &&
                                                                            !FavoriteLocations.Any());
    }

    private void OnOrderFromSelectedLocationCommand(SolbeLioLocationModel selectedStore)
    {
        ClosePopup(new StoresPopupResultModel(selectedStore));
    }

    /// <summary>
    /// Merges IsSelected changes of the brands present in VirtualBrands when this is called.
    /// WhenAnyValue also emits each brand's current value when subscribed.
    /// </summary>
    private IObservable<bool> WhenVirtualBrandsChangedOrFilteredBy()
    {
        return Observable.Merge(VirtualBrands
            .Select(x => x
                .WhenAnyValue(v => v.IsSelected)));
    }

    /// <summary>
    /// Map area, toggles and region emit on any change. Search text is trimmed, de-duplicated and
    /// throttled by the search bar delay, so typing " pizza " and then "pizza" counts once. Each
    /// non-empty search term is logged as an analytics event before it triggers an update.
    /// </summary>
    private IObservable<bool> WhenUserInteracts()
    {
        return Observable.Merge(
        this.WhenAnyValue(x =>
                x.VisibleArea,
                x => x.IsMobileOrderSelected,
                x => x.IsOpenNowSelected,
                x => x.IsFutureOrderingSelected,
                x => x.ShowOnlyFavoriteLocations,
                x => x.SearchRegion)
            .Select(_ => true),
        this.WhenAnyValue(x => x.TextToSearch)
            .Select(textToSearch => textToSearch.Trim())
            .DistinctUntilChanged()
            .Throttle(AppConstants.SearchBarsThrottle)
            .Do(searchText =>
            {
                if (!string.IsNullOrEmpty(searchText))
                {
                    _mitarelAnalyticsService.LogEvent(new LocationSearchMitarelAnalyticsEvent(searchText));
                }
            })
            .Select(_ => true));
    }

    /// <summary>
    /// Sets the LocationServicesDisabled flag whenever the permission stream reports no permission,
    /// and clears it otherwise.
    /// </summary>
    private IObservable<LocationListEmptyReason> WhenLocationPermissionChangedCheckIfGranted()
    {
        return _geoLocationService
            .LocationPermissionGrantedObservable
            .Select(geolocationInfo => SetEmptyCollectionReason(LocationListEmptyReason.LocationServicesDisabled,
                () => !geolocationInfo.HasGeolocationPermissions));
    }

    /// <summary>
    /// Checks NoFavorites again when the master list changes or when login or the favourites switch
    /// changes. It uses the master list, so favourites hidden by other filters still count.
    /// </summary>
    private IObservable<LocationListEmptyReason> CheckNoFavoritesReason()
    {
        return Observable.Merge(WhenAllLocationsChanged(), WhenCanFilterFavoritesChanged())
            .Select(_ => SetEmptyCollectionReason(LocationListEmptyReason.NoFavorites,
                () => IsMemberLogged &&
                      ShowOnlyFavoriteLocations &&
                      !_allLocations.Any(loc => loc.IsFavorite)));
    }

    /// <summary>
    /// Emits when either login state or the favourites switch changes, and once when subscribed.
    /// </summary>
    private IObservable<bool> WhenCanFilterFavoritesChanged()
    {
        return this.WhenAnyValue(x =>
                x.IsMemberLogged,
                x => x.ShowOnlyFavoriteLocations)
            .Select(_ => true);
    }

    private IObservable<bool> WhenSearchRegionChanged()
    {
        return this.WhenAnyValue(x => x.SearchRegion)
            .Select(_ => true);
    }

    private IObservable<bool> WhenAllLocationsChanged()
    {
        return _allLocations
            .CollectionChangedObservable
            .Select(_ => true);
    }

    /// <summary>
    /// Flags UserSignedOut when the favourites switch is on but no member is logged in, and clears
    /// the flag otherwise.
    /// </summary>
    private IObservable<LocationListEmptyReason> CheckUserSignedOutReason()
    {
        return WhenCanFilterFavoritesChanged()
            .Select(_ => SetEmptyCollectionReason(LocationListEmptyReason.UserSignedOut,
                () => !IsMemberLogged && ShowOnlyFavoriteLocations));
    }

    /// <summary>
    /// Nothing is shown until the map has reported a visible area. A location passes if it fits the
    /// filters and, unless text or region search is active, lies within the search radius of the
    /// map centre. Text and region searches ignore the map area. The result is sorted by distance
    /// when permission is granted, and by name otherwise.
    /// </summary>
    private void SetVisibleLocations()
    {
        if (VisibleArea == null)
        {
            return;
        }

        var visibleAreaCenterPosition = new NorratecPosition(VisibleArea.Center.Latitude, VisibleArea.Center.Longitude);

        var searchRadius = GetSearchRadius();

        var visibleLocations = SortLocations(_allLocations
                .Where(location => (!string.IsNullOrEmpty(TextToSearch) || SearchRegion != null ||
                                    visibleAreaCenterPosition.GetDistanceToTarget(location.Position,
                                        _instanceSettings.IsMetricSystem) <= searchRadius) && Fits(location)),
                GeolocationPermissionStatus == StoresPageGeolocationPermissionStatus.Granted)
            .ToReadOnlyList();

        // Comparing the LocationNo sequence means an unchanged result raises no collection change,
        // so the map and the NoStoresFound check are not disturbed.
        if (!Locations.Select(location => location.LocationNo)
                .SequenceEqual(visibleLocations.Select(location => location.LocationNo)))
        {
            Locations.ReplaceWith(visibleLocations);
        }
    }

    /// <summary>
    /// Sets a floor of 10 km or 6.2 miles. A map showing a 3 km radius still searches 10 km, and
    /// one showing 25 km searches 25 km. This is only called after VisibleArea has been checked for
    /// null.
    /// </summary>
    private double GetSearchRadius()
    {
        return _instanceSettings.IsMetricSystem
            ? Math.Max(10d, VisibleArea.Radius.Kilometers)
            : Math.Max(6.2, VisibleArea.Radius.Miles);
    }

    /// <summary>
    /// Every active filter must pass. Favourites only, mobile ordering available, future ordering
    /// available, and open now (Open or ClosingSoon) are checked in turn. If any virtual brand is
    /// selected, the location must share at least one selected brand. If a search region is set,
    /// the location must lie inside it. A non-empty search text must also match.
    /// </summary>
    private bool Fits(SolbeLioLocationModel location)
    {
        var fitsPreferences = (!ShowOnlyFavoriteLocations || location.IsFavorite) &&
                              (!IsMobileOrderSelected || location.OnlineOrderingStatus == OnlineOrderingStatus.Available) &&
                              (!IsFutureOrderingSelected || location.IsFutureOrderingAvailable) &&
                              (!VirtualBrands.Any(virtualBrand => virtualBrand.IsSelected) ||
                               VirtualBrands.Where(virtualBrand => virtualBrand.IsSelected)
                                   .Select(virtualBrand => virtualBrand.VirtualBrand).Intersect(location.VirtualBrands)
                                   .Any()) &&
                              (!IsOpenNowSelected || location.Status is
                                  BusinessLogic.Interfaces.Enums.LocationStatus.Open or
                                  BusinessLogic.Interfaces.Enums.LocationStatus.ClosingSoon) &&
                              (SearchRegion == null || IsInRegionSearchRadius(location, SearchRegion));
        if (!string.IsNullOrEmpty(TextToSearch))
        {
            return fitsPreferences && MatchesSearchPhrase(location);
        }
        return fitsPreferences;
    }
    

    /// <summary>
    /// Measures the distance from the chosen region's position to the location in the configured
    /// unit system and compares it with the configured region radius. A null region never matches.
    /// </summary>
    private bool IsInRegionSearchRadius(SolbeLioLocationModel location, RegionSearchModel? region)
    {
        if (region == null)
        {
            return false;
        }

        return region.Position.GetDistanceToTarget(location.Position,
            _instanceSettings.IsMetricSystem) <= _instanceSettings.RegionSearchRadius;
    }

    /// <summary>
    /// A case-insensitive substring match of the trimmed text against post code, city or friendly
    /// name. For example, " main " becomes "main" and matches a city or name containing "Main".
    /// Empty text never matches here, but Fits only calls this when text is present.
    /// </summary>
    private bool MatchesSearchPhrase(SolbeLioLocationModel location)
    {
        if (string.IsNullOrEmpty(TextToSearch))
        {
            return false;
        }

        var trimmedSearch = TextToSearch.Trim();
        var postCodeMatch = !string.IsNullOrEmpty(location.PostCode) && location.PostCode.Contains(trimmedSearch, StringComparison.OrdinalIgnoreCase);
        var cityMatch = !string.IsNullOrEmpty(location.City) && location.City.Contains(trimmedSearch, StringComparison.OrdinalIgnoreCase);
        var nameMatch = !string.IsNullOrEmpty(location.FriendlyName) && location.FriendlyName.Contains(trimmedSearch, StringComparison.OrdinalIgnoreCase);
        return postCodeMatch || cityMatch || nameMatch;
    }

    private static IEnumerable<SolbeLioLocationModel> SortLocations(IEnumerable<SolbeLioLocationModel> locations, bool hasGeolocationPermissions)
    {
        return hasGeolocationPermissions
            ? locations.SortBy(location => location.Distance)
            : locations.SortBy(location => location.FriendlyName);
    }

    /// <summary>
    /// Treats the reason as a bit flag. If the predicate holds, the bit is added. If it does not
    /// and the bit is set, the bit is removed. For example, NoStoresFound plus a true UserSignedOut
    /// check gives NoStoresFound | UserSignedOut, and a later false check goes back to
    /// NoStoresFound. It returns the combined value so it can be used inside Select.
    /// </summary>
    private LocationListEmptyReason SetEmptyCollectionReason(LocationListEmptyReason reason, Func<bool> predicate)
    {
        if (predicate())
        {
            EmptyCollectionReason |= reason;
        }
        else if (EmptyCollectionReason.HasFlagFast(reason))
        {
            EmptyCollectionReason &= ~reason;
        }

        return EmptyCollectionReason;
    }

    /// <summary>
    /// Opens the app's system settings page, where the user can grant location access.
    /// </summary>
    private void EnableLocationServices()
    {
        _platformService.ShowApplicationSystemSettingsUI();
    }

    /// <summary>
    /// Single-select toggle. Tapping the selected brand clears the brand filter; tapping another
    /// selects it and deselects the rest. Each IsSelected change triggers a rebuild of the visible
    /// list.
    /// </summary>
    private void OnSelectVirtualBrandCommand(VirtualBrandDesignModel selectedVirtualBrand)
    {
        if (selectedVirtualBrand.IsSelected)
        {
            selectedVirtualBrand.IsSelected = false;
            return;
        }

        foreach (var virtualBrand in VirtualBrands)
        {
            virtualBrand.IsSelected = virtualBrand == selectedVirtualBrand;
        }
    }

    private void OnTurnFavoriteSwitch()
    { 
        ShowOnlyFavoriteLocations = !ShowOnlyFavoriteLocations;
    }

    /// <summary>
    /// Only a region actually chosen in the popup replaces the current one. Cancelling leaves the
    /// existing region in place.
    /// </summary>
    private async Task OnSearchClickedAsync()
    {
        var result = await _popupService.ShowPopupAsync<RegionSearchViewModel, RegionSearchResultModel>();

        if(result.SearchRegion == null)
        {
            return;
        }

        SearchRegion = result.SearchRegion;
    }

    /// <summary>
    /// Clearing the region triggers a rebuild, so the map-area distance filter applies again.
    /// </summary>
    private void OnRemoveSearchRegionCommand()
    {
        SearchRegion = null;
    }

    /// <summary>
    /// Guarded by _isDisposed, so calling it more than once has no further effect. The locations
    /// subscription is disposed separately because it may have been replaced since it was first
    /// created.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
            return;

        if (disposing)
        {
            _disposable.Dispose();
            _locationSubscriptionDisposable?.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }

    #endregion Private
}
