/*
 * Holds a reverse-geocoded address for the device's current position, along with whether location
 * permission is granted. The constructor pairs the permission stream with the current-location
 * stream, filters and de-duplicates those pairs, and hands each one to
 * OnGeolocationInfoChangedAsync. That method asks ISolbeLioGeolocationService for the address. The
 * subscription is held in one CompositeDisposable that Dispose releases.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using SolbeLio.StoresModule.Interfaces;
using SolbeLio.StoresModule.Models;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Core.Extensions;

namespace SolbeLio.StoresModule.ViewModels.ComponentViewModels;

public class RegionSearchNearbyAddressComponentViewModel : NotifyPropertyChanged, IDisposable
{
    private readonly ISolbeLioGeolocationService _solbeLioGeolocationService;

    private readonly CompositeDisposable _disposable;
    
    private bool _isDisposed;

    public bool IsGeolocationEnabled
    {
        get => _isGeolocationEnabled;
        private set => SetProperty(ref _isGeolocationEnabled, value);
    }
    private bool _isGeolocationEnabled;

    public RegionSearchModel RegionSearchModel
    {
        get => _regionSearchModel;
        private set => SetProperty(ref _regionSearchModel, value);
    }
    /// <summary>
    /// Stays null until the first successful lookup, and later failures keep the last address
    /// found.
    /// </summary>
    private RegionSearchModel _regionSearchModel;

    public RegionSearchNearbyAddressComponentViewModel(
        IGeoLocationService geoLocationService,
        ISolbeLioGeolocationService solbeLioGeolocationService)
    {
        _solbeLioGeolocationService = solbeLioGeolocationService;
        
        _disposable = new CompositeDisposable();

        // Throttle lets a position through only after 100 ms without a newer one, so a burst of
        // location updates leads to one lookup. A pair passes the filter when permission is
        // missing, in which case the position may be null. It also passes when permission is
        // granted and a position is known, while granted-without-position waits. Anonymous types
        // compare member by member, so an unchanged permission and position pair is not looked up
        // again.
        geoLocationService
            .LocationPermissionGrantedObservable
            .CombineLatest(
                geoLocationService.ObserveCurrentLocation().Throttle(
                    TimeSpan.FromMilliseconds(100)
                ), (geolocationInfo, position) => new {
                    GeolocationInfo = geolocationInfo,
                    Position = position,
                })
            .Where(tuple => !tuple.GeolocationInfo.HasGeolocationPermissions ||
                tuple.GeolocationInfo.HasGeolocationPermissions && tuple.Position is not null
            )
            .DistinctUntilChanged()
            .SubscribeTask((geolocationInfo, ct) =>
                    OnGeolocationInfoChangedAsync(geolocationInfo.GeolocationInfo, geolocationInfo.Position, ct)
            )
            .DisposeWith(_disposable);
    }

    private async Task OnGeolocationInfoChangedAsync(
        GeolocationInfo geolocationInfo,
        NorratecPosition position,
        CancellationToken cancellationToken)
    {
        IsGeolocationEnabled = geolocationInfo.HasGeolocationPermissions;

        // Without permission the previous address is kept, and the position, which may be null, is
        // never used.
        if (!IsGeolocationEnabled)
        {
            return;
        }

        var region = await _solbeLioGeolocationService.ReverseGeocodingAsync(
            position,  cancellationToken
        );

        // A cancelled or failed lookup leaves RegionSearchModel unchanged.
        if (cancellationToken.IsCancellationRequested || region is null)
        {
            return;
        }

        RegionSearchModel = region;
    }

    private void Dispose(bool disposing)
    {
        // The guard makes repeated Dispose calls return early, and disposing the composite ends
        // the location subscription.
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
        Dispose(disposing: true);
    }
}
