/*
 * Picks a store location and its matching order type for the order-type selection a caller
 * supplies, using either the closest available location, a preselected one or one chosen in the
 * stores popup. Any change of SelectedLocation recomputes SelectedOrderType from the order types
 * that location offers. Distance updates on the shared location list trigger an automatic pick
 * while no location is selected yet. Geolocation permission is mirrored for the view, and a
 * command opens the system settings so it can be granted.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BusinessLogic.Core.Models;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.DesignModels;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.StoresModule.Enums;
using SolbeLio.StoresModule.Extensions;
using SolbeLio.StoresModule.NavigationModels;
using SolbeLio.StoresModule.Subjects;
using SolbeLio.StoresModule.ViewModels;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Core.Extensions;

namespace SolbeLio.OrderingModule.ViewModels.ComponentViewModels;

public class LocationConfigComponentViewModel : NotifyPropertyChanged, ISetLocationViewModel, IDisposable
{
    private readonly IPopupService _popupService;
    private readonly LocationsSubject _locationsSubject;
    private readonly CompositeDisposable _disposable;
    private readonly IGeoLocationService _geoLocationService;
    private readonly IPlatformService _platformService;
    /// <summary>
    /// Non-null while a location came from PreselectLocation; it stops
    /// OnSelectedOrderTypeDesignModelChanged from replacing that location with the closest one.
    /// </summary>
    private SolbeLioLocationModel _preselectedLocationModel;
    private bool _isDisposed;
    private IDisposable _locationsDisposable;
    private OrderTypeDesignModel _selectedOrderTypeDesignModel;
    private NorratecOrderTypeModel _selectedOrderType;
    private SolbeLioLocationModel _selectedLocation;
    private StoresPageGeolocationPermissionStatus _geolocationPermissionStatus;
    
    public bool IsLocationDescriptionVisible { get; }

    public NorratecOrderTypeModel SelectedOrderType
    {
        get => _selectedOrderType;
        private set => SetProperty(ref _selectedOrderType, value);
    }
    
    public SolbeLioLocationModel SelectedLocation
    {
        get => _selectedLocation;
        private set => SetProperty(ref _selectedLocation, value, OnSelectedLocationChanged);
    }
    
    public StoresPageGeolocationPermissionStatus GeolocationPermissionStatus
    {
        get => _geolocationPermissionStatus;
        private set => SetProperty(ref _geolocationPermissionStatus, value);
    }

    public ICommand ChangeStoreCommand { get; }

    public ICommand EnableLocationServicesCommand { get; }
    
    public LocationConfigComponentViewModel(
        IPopupService popupService,
        LocationsSubject locationsSubject,
        IGeoLocationService geoLocationService,
        IPlatformService platformService,
        ISolbeLioInstanceSettings instanceSettings)
    {
        _popupService = popupService;
        _locationsSubject = locationsSubject;
        _geoLocationService = geoLocationService;
        _platformService = platformService;
        _disposable = new CompositeDisposable();

        IsLocationDescriptionVisible = instanceSettings.IsLocationDescriptionVisible;
        
        ChangeStoreCommand = new AsyncRelayCommand(OnChangeStoreCommandAsync);
        EnableLocationServicesCommand = new RelayCommand(OnEnableLocationServicesCommand);

        SubscribeToObservables();
    }

    public void OnSelectedOrderTypeDesignModelChanged(OrderTypeDesignModel orderTypeDesignModel)
    {
        // Stored first because OnSelectedLocationChanged and the distance pipeline both read it.
        _selectedOrderTypeDesignModel = orderTypeDesignModel;
        
        // If LocationConfigComponentViewmodel was from StoresView, then we must wait until preselected location is set from StoresViewModel
        if(_preselectedLocationModel is null)
        {
            // May give null when no location offering this order type is available yet; distance
            // updates can fill it in later.
            SelectedLocation = _locationsSubject.Value.GetClosestAvailableLocation(orderTypeDesignModel.OrderTypeId);
        }
      
        // Refreshes the order type for any non-null location, including a preselected one that the
        // closest-location pick skipped.
        if (SelectedLocation is not null)
        {
            SelectLocationOrderType();
        }
    }

    public void PreselectLocation(SolbeLioLocationModel preselectedLocation) => 
        SelectedLocation = _preselectedLocationModel = preselectedLocation;
    
    private void SubscribeToObservables()
    {
        _geoLocationService.ObserveLocationPermissions()
            .Subscribe(hasGeolocationPermissions =>
            {
                GeolocationPermissionStatus = hasGeolocationPermissions.HasGeolocationPermissions
                    ? StoresPageGeolocationPermissionStatus.Granted
                    : StoresPageGeolocationPermissionStatus.NotGranted;
            })
            .DisposeWith(_disposable);

        _locationsSubject
            .Subscribe(locations =>
            {
                // Each new location list replaces the per-location distance subscriptions;
                // disposing the previous ones first stops the old list from triggering picks.
                _locationsDisposable?.Dispose();

                // Only a known distance, with no location chosen and an order type set, can
                // trigger a pick; the 1 ms throttle collapses a burst of distance updates into one
                // pick after they settle.
                _locationsDisposable = locations
                    .Select(location => location
                        .GetPropertyChangedObservable(nameof(SolbeLioLocationModel.Distance))
                        .Where(_ => location.Distance.HasValue && SelectedLocation is null && _selectedOrderTypeDesignModel != null))
                    .Merge()
                    .Throttle(TimeSpan.FromMilliseconds(1))
                    .Subscribe(_ =>
                    {
                        SelectedLocation = _locationsSubject.Value.GetClosestAvailableLocation(_selectedOrderTypeDesignModel.OrderTypeId);
                    });
            })
            .DisposeWith(_disposable);
    }
    
    private void OnSelectedLocationChanged()
    {
        // Without both a location and an order-type selection there is no order type to match, so
        // it is cleared.
        if (SelectedLocation == null || _selectedOrderTypeDesignModel == null)
        {
            SelectedOrderType = null;
            return;
        }
        
        SelectLocationOrderType();
    }

    private void SelectLocationOrderType()
    {
        // Null when the location does not offer the selected order type id; the cast throws if the
        // matching entry is another type.
        SelectedOrderType = (NorratecOrderTypeModel)SelectedLocation.OrderTypes.FirstOrDefault(locationOrderType => locationOrderType.Id == _selectedOrderTypeDesignModel.OrderTypeId);
    }
    
    private async Task OnChangeStoreCommandAsync()
    {
        // Requires an order type to have been supplied, since its id filters the stores popup.
        var result = await _popupService
            .ShowPopupAsync<StoresViewModel, StoresPopupNavigationalModel, StoresPopupResultModel>(
                new StoresPopupNavigationalModel(_selectedOrderTypeDesignModel.OrderTypeId));

        // Dismissing the popup without a store leaves both the selection and the preselection
        // unchanged.
        if (result.SelectedLocation == null)
        {
            return;
        }

        SelectedLocation = result.SelectedLocation;
        // Clearing the preselection lets later order-type changes pick the closest location again,
        // replacing this choice.
        _preselectedLocationModel = null;
    }

    private void OnEnableLocationServicesCommand()
    {
        _platformService.ShowApplicationSystemSettingsUI();
    }

    private void Dispose(bool disposing)
    {
        // Repeated calls do nothing; the distance subscription lives outside the composite, so it
        // is disposed separately.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
            _locationsDisposable?.Dispose();
        }
        
        _isDisposed = true;
    }

    public void Dispose() => Dispose(true);
}
