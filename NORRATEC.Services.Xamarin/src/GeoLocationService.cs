/*
 * Wraps the device geolocator, the platform permission API and two geocoding routes behind an
 * observable service. Position fixes flow into a position subject and permission snapshots into a
 * permission subject, so callers can either await a method or subscribe. Starting and stopping
 * continuous listening share one semaphore, and permission prompts share another. Starting
 * tracking reads the last permission snapshot published to the permission subject, so it relies on
 * a permission check or the one-second polling loop having published one first. Geocoding failures
 * are logged and rethrown, while permission-request failures are logged and turned into false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Extensions.Xamarin;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Services.Subjects;
using Newtonsoft.Json.Linq;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace NORRATEC.Services.Xamarin
{
    public sealed class GeoLocationService : IGeoLocationService, IDisposable
    {
        /// <summary>
        /// Passed to StartListeningAsync as the minimum distance, in metres, the device must move
        /// before the geolocator reports a new position.
        /// </summary>
        private const double LocatorAccuracy = 1.0;
        private readonly CompositeDisposable _disposable;
        private readonly ISettingsManager _settingsManager;
        private readonly ILogger _logger;
        private readonly AsyncHelper _asyncHelper;
        private readonly IGeolocator _geolocator;
        private readonly PositionChangedSubject _positionChangedSubject;
        private readonly LocationPermissionGrantedSubject _locationPermissionGrantedSubject;
        private readonly INorratecDispatcher _dispatcher;
        /// <summary>
        /// Serialises StartTrackingPositionAsync and StopTrackingPositionAsync so listening is not
        /// started and stopped at the same time.
        /// </summary>
        private readonly SemaphoreSlim _trackingSemaphore;
        /// <summary>
        /// Lets only one RequestForLocationPermissionAsync run at a time, so two callers cannot
        /// show overlapping permission prompts.
        /// </summary>
        private readonly SemaphoreSlim _requestPermissionSemaphore;
        private readonly IDisposable _positionChangedSubscription;
        private bool _isDisposed;

        /// <summary>
        /// The interval polling subscription; it is null while permission polling is off, which is
        /// what lets StartObserveLocationPermissions create it again.
        /// </summary>
        private IDisposable? _permissionsTrackingSubscription;

        public bool IsTrackingDevicePosition => _geolocator.IsListening;

        public bool IsGeolocationAvailable => _geolocator.IsGeolocationAvailable;

        public bool IsGeolocationEnabled => _geolocator.IsGeolocationEnabled;

        public IObservable<GeolocationInfo> LocationPermissionGrantedObservable => _locationPermissionGrantedSubject;

        public IObservable<NorratecPosition?> PositionChangedObservable => _positionChangedSubject;

        /// <summary>
        /// Returns whether the locator reports that it started listening.
        /// </summary>
        public async Task<bool> StartTrackingPositionAsync()
        {
            // Fast path that skips the semaphore; the check is repeated inside the lock because
            // another caller may start listening while this one waits.
            if (_geolocator.IsListening)
            {
                return false;
            }

            await _trackingSemaphore.WaitAsync();

            try
            {
                // Reads the permission flag from the GeolocationInfo held by the permission
                // subject instead of querying the platform, so it is only as fresh as the last
                // GetGeolocationInfoAsync call.
                if (_geolocator.IsListening || !_locationPermissionGrantedSubject.Value!.HasGeolocationPermissions)
                {
                    return false;
                }

                // Asks for updates at most once a second and only after a move of LocatorAccuracy;
                // on success an immediate fix is pushed so subscribers need not wait for the first
                // change event.
                var isStarted = await _geolocator.StartListeningAsync(TimeSpan.FromSeconds(1), LocatorAccuracy);

                if (isStarted)
                {
                    await GetCurrentLocationAsync();
                }

                return isStarted;
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
            finally
            {
                _trackingSemaphore.SafeRelease();
            }
        }

        public async Task StopTrackingPositionAsync()
        {
            if (!_geolocator.IsListening)
            {
                return;
            }

            await _trackingSemaphore.WaitAsync();

            try
            {
                if (_geolocator.IsListening)
                {
                    // Null is published before stopping so subscribers drop the last position
                    // rather than keep a stale one.
                    _positionChangedSubject.OnNext(null);
                    await _geolocator.StopListeningAsync();
                }

                return;
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
            finally
            {
                _trackingSemaphore.SafeRelease();
            }
        }

        public IObservable<NorratecPosition?> ObserveCurrentLocation()
        {
            // The refresh runs in the background; positions reach subscribers through the returned
            // subject, not through this call.
            _asyncHelper.FireTaskAndForget(GetCurrentLocationAsync);

            return _positionChangedSubject;
        }

        public async Task<NorratecPosition?> GetCurrentLocationAsync()
        {
            // This check also publishes a fresh GeolocationInfo to the permission subject as a
            // side effect.
            if (!await HasGeolocationPermissionsAsync())
            {
                _positionChangedSubject.OnNext(null);
                return null;
            }

            // Two values are published: the cached last-known location first for a quick answer,
            // then the fix requested below, which waits at most one second and includes heading.
            var lastKnownPosition = await _geolocator.GetLastKnownLocationAsync();
            _positionChangedSubject.OnNext(lastKnownPosition.ToNorratecPosition());

            var position = await _geolocator.GetPositionAsync(TimeSpan.FromSeconds(1), CancellationToken.None, true);

            var returnPosition = position.ToNorratecPosition();

            _positionChangedSubject.OnNext(returnPosition);

            return returnPosition;
        }

        public async Task<IEnumerable<NorratecPosition>> GetPositionForAddressAsync(string address)
        {
            try {
                var adresses = await new Geocoder().GetPositionsForAddressAsync(address);


                // Each geocoder result keeps only latitude and longitude; ToList materialises the
                // projection so it is not re-run on each enumeration.
                return adresses.Select(x => new NorratecPosition() { Latitude = x.Latitude, Longitude = x.Longitude }).ToList();
            }

            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
        }

        public async Task<NorratecPosition?> GetPositionFromPostCodeAsync(string postCode)
        {
            try
            {
                // Queries the Google Geocoding web API with the post code as the address and reads
                // only the first result's geometry.location. If the response has no results, the
                // indexing throws, and that is logged and rethrown like any HTTP failure.
                var jsonResult = JObject.Parse(await "https://maps.googleapis.com"
                    .AppendPathSegments("maps", "api", "geocode", "json").SetQueryParams(new { address = postCode, sensor = false, key = _settingsManager.GoogleAppKey })
                    .GetStringAsync(HttpCompletionOption.ResponseContentRead)
                );

                return new()
                {
                    Latitude = (double)jsonResult["results"]![0]!["geometry"]!["location"]!["lat"]!,
                    Longitude = (double)jsonResult["results"]![0]!["geometry"]!["location"]!["lng"]!,
                };
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
        }

        public async Task<bool> HasGeolocationPermissionsAsync()
        {
            var info = await GetGeolocationInfoAsync();

            return info.HasGeolocationPermissions;
        }

        public void StartObserveLocationPermissions()
        {
            // The ??= keeps a single polling loop however often this is called; every second the
            // current permission, availability and enabled state are published.
            _permissionsTrackingSubscription ??=
                Observable.Interval(TimeSpan.FromSeconds(1))
                    .SubscribeTask(async (_, _) => await GetGeolocationInfoAsync());
        }

        public void StopObserveLocationPermissions()
        {
            // Setting the field back to null lets a later start create a new loop.
            _permissionsTrackingSubscription?.Dispose();
            _permissionsTrackingSubscription = null;
        }

        public IObservable<GeolocationInfo> ObserveLocationPermissions()
        {
            // Calling this starts polling, so StopObserveLocationPermissions is needed to end it.
            StartObserveLocationPermissions();
            return LocationPermissionGrantedObservable;
        }

        public async Task<bool> RequestForLocationPermissionAsync()
        {
            await _requestPermissionSemaphore.WaitAsync();

            try
            {
                var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

                switch (status)
                {
                    // On iOS a denied status returns false without a prompt; on other platforms a
                    // denial falls through to the rationale check and may be requested again.
                    case PermissionStatus.Denied when Device.RuntimePlatform == "iOS":
                        return false;
                    case PermissionStatus.Granted:
                        return true;
                }

                // When the platform says a rationale should be shown, this returns false instead
                // of prompting.
                if (Permissions.ShouldShowRationale<Permissions.LocationWhenInUse>())
                {
                    return false;
                }

                // The request runs through the dispatcher on the main thread, where the platform
                // permission dialog has to be shown.
                status = await _dispatcher.InvokeOnMainThreadAsync(Permissions.RequestAsync<Permissions.LocationWhenInUse>);

                return status == PermissionStatus.Granted;
            }
            catch (Exception ex)
            {
                // Unlike the geocoding methods, failures here are logged and reported as not
                // granted rather than rethrown.
                _logger.Log(ex);
                return false;
            }
            finally
            {
                _requestPermissionSemaphore.SafeRelease();
            }
        }

        private async Task<GeolocationInfo> GetGeolocationInfoAsync()
        {
            var currentPermissions = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

            var geolocationInfo = new GeolocationInfo(
                IsGeolocationAvailable,
                IsGeolocationEnabled,
                currentPermissions == PermissionStatus.Granted);

            // Published on every call, including unchanged values; StartTrackingPositionAsync
            // later reads this snapshot.
            _locationPermissionGrantedSubject.OnNext(geolocationInfo);

            return geolocationInfo;
        }

        private void Dispose(bool disposing)
        {
            // Repeat calls return here, so a second dispose has no further effect.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _disposable.Dispose();
                _permissionsTrackingSubscription?.Dispose();
                _positionChangedSubscription.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

    #region Obsolete

        /// <summary>
        /// A grant triggers a background location refresh; a loss of permission stops listening in
        /// the background.
        /// </summary>
        private void OnLocationPermissionGranted(GeolocationInfo geolocationInfo)
        {
            if (geolocationInfo.IsGeolocationPermissionGranted)
            {
                _asyncHelper.FireTaskAndForget(GetCurrentLocationAsync);
            }
            else
            {
                _asyncHelper.FireTaskAndForget(StopTrackingPositionAsync);
            }
        }

        private void AddGeoLocatorPositionChangedHandler(EventHandler<PositionEventArgs> handler) => _geolocator.PositionChanged += handler;
        private void RemoveGeoLocatorPositionChangedHandler(EventHandler<PositionEventArgs> handler) => _geolocator.PositionChanged -= handler;

        /// <summary>
        /// The event pattern argument is ignored; the result is just whether the geolocator is
        /// listening.
        /// </summary>
        private bool IsTrackingPosition(EventPattern<PositionEventArgs> pattern) => IsTrackingDevicePosition;
    #endregion
    }
}
