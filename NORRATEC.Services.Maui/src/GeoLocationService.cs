using System.Reactive.Disposables;
using System.Reactive.Linq;
#if ANDROID
using Android.Content;
using Android.Locations;
#endif
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Services.Maui.Models;
#if ANDROID
using NORRATEC.Services.Maui.Platforms.Android.Extensions;
#endif
using NORRATEC.Services.Subjects;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using MITAREL.Agnostics.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
#if ANDROID
using LocationManager = Android.Locations.LocationManager;
#endif
using GeolocationError = NORRATEC.Services.Maui.Models.GeolocationError;
using GeolocationListeningRequest = NORRATEC.Services.Maui.Models.GeolocationListeningRequest;
using Microsoft.Maui.Devices;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json.Linq;
using NORRATEC.Extensions.Maui;

namespace NORRATEC.Services.Maui;

/// <summary>
/// Android-only location service. Publishes positions and permission state through shared subjects,
/// so every subscriber sees the same stream whichever instance pushed to it.
/// </summary>
public sealed class GeoLocationService : IGeoLocationService, IDisposable
{
    #region Fields

    /// <summary>
    /// Providers left out when deciding whether location is enabled or whether a usable provider
    /// exists.
    /// </summary>
    private static readonly string[] _ignoredProviders = ["passive", "local_database"];
    private const int LocationQueryTimeoutSeconds = 5;

    private readonly CompositeDisposable _disposable;
    private readonly ISettingsManager _settingsManager;
    private readonly IMitarelLogger _logger;
    private readonly IAsyncHelper _asyncHelper;
    private readonly IGeolocation _geolocation;
    private readonly PositionChangedSubject _positionChangedSubject;
    private readonly LocationPermissionGrantedSubject _locationPermissionGrantedSubject;
    private readonly IMitarelDispatcher _dispatcher;

    private readonly SemaphoreSlim _trackingSemaphore;
    private readonly SemaphoreSlim _requestPermissionSemaphore;
    private bool _isDisposed;
    private IDisposable? _permissionsTrackingSubscription;
#if ANDROID
    /// <summary>
    /// Static, so the listener and the tracking state are shared by all instances of the service. A
    /// non-null listener is the single flag that means "tracking".
    /// </summary>
    private static ContinuousLocationListener? _continuousListener = null;

    private static LocationManager? _locationManager;

    private static List<string>? _listeningProviders;
#endif

    #endregion

    #region Public Properties

    /// <summary>
    /// Device tracking state, to know if the position is tracked or not.
    /// </summary>
    public bool IsTrackingDevicePosition => IsListeningForegroundInternal();

    public bool IsGeolocationAvailable => IsGeolocationAvailableInternal();

    public bool IsGeolocationEnabled => IsGeolocationEnabledInternal();

    /// <summary>
    /// Observable to track the state of location permission.
    /// </summary>
    public IObservable<GeolocationInfo> LocationPermissionGrantedObservable =>
        _locationPermissionGrantedSubject;

    /// <summary>
    /// Observable to track the position change.
    /// </summary>
    public IObservable<NorratecPosition?> PositionChangedObservable => _positionChangedSubject;

    #endregion

    #region Ctor

    public GeoLocationService(
        ISettingsManager settingsManager,
        IMitarelLogger logger,
        IAsyncHelper asyncHelper,
        PositionChangedSubject positionChangedSubject,
        LocationPermissionGrantedSubject locationPermissionGrantedSubject,
        IMitarelDispatcher dispatcher)
    {
        _settingsManager = settingsManager;
        _logger = logger;
        _asyncHelper = asyncHelper;
        _positionChangedSubject = positionChangedSubject;
        _locationPermissionGrantedSubject = locationPermissionGrantedSubject;
        _dispatcher = dispatcher;
        _geolocation = Geolocation.Default;

        _trackingSemaphore = new(1, 1);
        _requestPermissionSemaphore = new(1, 1);
        _disposable = new() { _trackingSemaphore, _requestPermissionSemaphore };

        // Permission changes drive tracking. A grant triggers a fresh position fetch, and a revoke
        // stops the listener. Both run without being awaited, so errors inside them do not reach
        // the emitter.
        _locationPermissionGrantedSubject.AsyncSubscribe(
            geolocationInfo =>
            {
                if (geolocationInfo.IsGeolocationPermissionGranted)
                {
                    _asyncHelper.FireTaskAndForget(GetCurrentLocationAsync);
                }
                else
                {
                    _asyncHelper.FireTaskAndForget(StopTrackingPositionAsync);
                }
            },
            _disposable);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Start to observe the position by permanent listener for down.
    /// </summary>
    /// <returns>False if the position is already tracked, the permission is missing or listening did not start, otherwise true.</returns>
    public async Task<bool> StartTrackingPositionAsync()
    {
        // Unlocked early exit so the semaphore is skipped in the common case. The check is
        // repeated under the lock because another caller may have started tracking in between.
        if (IsTrackingDevicePosition)
        {
            return false;
        }

        await _trackingSemaphore.WaitAsync();
        try
        {
            if (!IsTrackingDevicePosition && _locationPermissionGrantedSubject.Value.HasGeolocationPermissions)
            {
                // Returns false when no provider was chosen. In that case the initial
                // position fetch is skipped.
                var isObservable = await StartListeningForegroundAsync(new GeolocationListeningRequest());
                if (isObservable)
                {
                    await GetCurrentLocationAsync();
                }
                return isObservable;
            }
            return false;
        }
        catch (Exception exception)
        {
            _logger.Error(exception);

            throw;
        }
        finally
        {
            _trackingSemaphore.SafeRelease();
        }
    }

    /// <summary>
    /// Stop observe the position and dispose the permanent listener.
    /// </summary>
    public async Task StopTrackingPositionAsync()
    {
        // Same double-checked pattern as start. The cheap check avoids the lock, and the locked
        // check stops a second caller from tearing down twice.
        if (!IsTrackingDevicePosition)
        {
            return;
        }

        await _trackingSemaphore.WaitAsync();
        try
        {
            if (IsTrackingDevicePosition)
            {
                // Null is pushed before the listener is removed, so subscribers clear any shown
                // position.
                _positionChangedSubject.OnNext(null);
                StopListeningForeground();
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception);

            throw;
        }
        finally
        {
            _trackingSemaphore.SafeRelease();
        }
    }

    /// <summary>
    /// Requests the current position and returns the stream of position changes.
    /// </summary>
    /// <returns>An observable stream of locations.</returns>
    public IObservable<NorratecPosition?> ObserveCurrentLocation()
    {
        _asyncHelper.FireTaskAndForget(GetCurrentLocationAsync);

        return _positionChangedSubject;
    }

    /// <summary>
    /// Gets the currently set location.
    /// </summary>
    /// <returns>Device location</returns>
    public async Task<NorratecPosition?> GetCurrentLocationAsync()
    {
        try
        {
            //Verify geolocation permission before take a current location
            if (!await HasGeolocationPermissionsAsync())
            {
                _positionChangedSubject.OnNext(null);
                return null;
            }

            // The cached fix is emitted first so subscribers get something immediately. The fresh
            // fix, if any, follows as a second emission.
            var lastKnownLocation = await _geolocation.GetLastKnownLocationAsync();
            if (lastKnownLocation is not null)
            {
                _positionChangedSubject.OnNext(lastKnownLocation.ToNorratecPosition());
            }

            var current = await _geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Default,
                TimeSpan.FromSeconds(LocationQueryTimeoutSeconds)));

            // A null fresh fix emits nothing, so subscribers keep the last-known value. Note that
            // the method still returns null.
            if (current is null)
            {
                return null;
            }

            var position = current.ToNorratecPosition();
            _positionChangedSubject.OnNext(position);
            return position;
        }
        catch (Exception exception)
        {
            // Failures are logged and turned into a null return. Unlike the permission-denied
            // path, no null is pushed to subscribers.
            _logger.Error(exception);
            return null;
        }
    }

    /// <summary>
    /// Gets geographic coordinates from a specified address string.
    /// </summary>
    /// <param name="address">address string.</param>
    /// <returns>Position Details</returns>
    public async Task<IEnumerable<NorratecPosition>> GetPositionForAddressAsync(string address)
    {
        try
        {
            var locations = await Geocoding.Default
                .GetLocationsAsync(address);

            // The result is materialised so callers enumerate a fixed list rather than re-running
            // the projection.
            return locations.Select(location => new NorratecPosition(location.Latitude, location.Longitude)).ToList();
        }
        catch (Exception exception)
        {
            _logger.Error(exception);

            throw;
        }
    }

    /// <summary>
    /// Gets geographic coordinates of a specified post code string.
    /// </summary>
    /// <param name="postCode">Post Code string.</param>
    /// <returns>Position Details</returns>
    public async Task<NorratecPosition?> GetPositionFromPostCodeAsync(string postCode)
    {
        try
        {
            const string googleMapsApiServiceUrl = "https://maps.googleapis.com";
            // Null query values are dropped, so a missing key omits the parameter instead of
            // sending an empty one.
            var googleMapsUrl = new Url(googleMapsApiServiceUrl)
                .AppendPathSegments("maps", "api", "geocode", "json")
                .SetQueryParams(new { address = postCode, sensor = false, key = _settingsManager.GoogleAppKey }, NullValueHandling.Remove);

            string content = await googleMapsUrl.GetStringAsync();

            var json = JObject.Parse(content);
            // Only the first result is used. An empty or missing "results" array makes the indexer
            // throw, and the exception is logged and rethrown.
            double lat1 = (double)json["results"][0]["geometry"]["location"]["lat"];
            double lng1 = (double)json["results"][0]["geometry"]["location"]["lng"];
            
            return new NorratecPosition
            {
                Latitude = lat1,
                Longitude = lng1,
            };
        }
        catch (Exception exception)
        {
            _logger.Error(exception);

            throw;
        }
    }

    /// <summary>
    /// Perform a request to device geolocation information, and alert if there have to refresh the position) 
    /// </summary>
    public async Task<bool> HasGeolocationPermissionsAsync()
    {
        var isGeolocationInfoAvailable = await GetGeolocationInfoAsync();

        return isGeolocationInfoAvailable.HasGeolocationPermissions;
    }

    /// <summary>
    /// Start to observe permission status
    /// </summary>
    public void StartObserveLocationPermissions()
    {
        // Polls every second. The ??= makes repeated calls reuse one subscription, and each tick
        // re-emits permission info even when it has not changed.
        _permissionsTrackingSubscription ??= Observable
            .Interval(TimeSpan.FromSeconds(1))
            .SubscribeTask((_, _) => GetGeolocationInfoAsync());
    }

    /// <summary>
    /// Stop to observe permission status
    /// </summary>
    public void StopObserveLocationPermissions()
    {
        // The field is cleared so a later start creates a new subscription.
        _permissionsTrackingSubscription?.Dispose();
        _permissionsTrackingSubscription = null;
    }

    /// <summary>
    /// Start to observe location permission, and return an observable where the location permission is emitted
    /// </summary>
    public IObservable<GeolocationInfo> ObserveLocationPermissions()
    {
        StartObserveLocationPermissions();
        return LocationPermissionGrantedObservable;
    }

    /// <summary>
    /// Request and return a location permission status
    /// </summary>
    public async Task<bool> RequestForLocationPermissionAsync()
    {
        // Serialises requests so two overlapping calls cannot both show the system permission
        // dialog.
        await _requestPermissionSemaphore.WaitAsync();
        try
        {
            var locationPermissionStatusOld = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

            switch (locationPermissionStatusOld)
            {
                // On iOS a Denied status cannot be asked for again, so false is returned at once.
                // On Android the code falls through and may prompt again.
                case PermissionStatus.Denied:
                    if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
                    {
                        return false;
                    }
                    break;
                case PermissionStatus.Granted:
                    return true;
            }

            // When a rationale should be shown the system dialog is not opened, and false is
            // returned.
            if (Permissions.ShouldShowRationale<Permissions.LocationWhenInUse>())
            {
                return false;
            }

            // The permission request must run on the main thread.
            var permissionStatus = await _dispatcher.InvokeOnMainThreadAsync(async () =>
            {
                return await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            });

            return permissionStatus == PermissionStatus.Granted;
        }
        catch (Exception exception)
        {
            _logger.Error(exception);

            return false;
        }
        finally
        {
            _requestPermissionSemaphore.SafeRelease();
        }
    }

    #endregion
    #region Private Methods

    /// <summary>
    /// Every call publishes to the permission subject, and that can start or stop tracking through
    /// the constructor subscription.
    /// </summary>
    private async Task<GeolocationInfo> GetGeolocationInfoAsync()
    {
        var locationPermissionStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
        var geolocationInfo = new GeolocationInfo(IsGeolocationAvailable, IsGeolocationEnabled,
            locationPermissionStatus == PermissionStatus.Granted);

        _locationPermissionGrantedSubject.OnNext(geolocationInfo);

        return geolocationInfo;
    }

    #endregion

    #region Dispose

    /// <summary>
    /// Only managed resources are released. The idempotence flag lets Dispose be called more than
    /// once. The static listener is not touched here.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }
        if (disposing)
        {
            _disposable.Dispose();
            _permissionsTrackingSubscription?.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }

    #endregion


#if ANDROID
    #region Android locations

    private bool IsGeolocationAvailableInternal()
    {
        return GetProviders().Length > 0;
    }

    private bool IsGeolocationEnabledInternal()
    {
        // True only when at least one non-ignored provider is switched on. Available, by contrast,
        // counts providers whether enabled or not.
        return GetProviders().Any(p => !GetIgnoredProviders().Contains(p) && GetLocationManager().IsProviderEnabled(p));
    }

    private string[] GetProviders()
    {
        return GetLocationManager().GetProviders(false).ToArray();
    }

    private string[] GetIgnoredProviders()
    {
        return _ignoredProviders;
    }

    private static LocationManager? GetLocationManager()
    {
        // Cached in a static for the process lifetime. The cast yields null if the service is
        // missing, which StartListeningForegroundAsync checks.
        return _locationManager ??= (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
    }

    private bool IsListeningForegroundInternal()
    {
        return _continuousListener is not null;
    }

    private async Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);

        var manager = GetLocationManager();

        if (manager is null)
        {
            throw new FeatureNotSupportedException("Android LocationManager is not available");
        }

        if (IsListeningForegroundInternal())
        {
            throw new InvalidOperationException("Already listening to location changes.");
        }

        var permissionStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
        // Restricted is accepted as well as Granted.
        if (permissionStatus is not PermissionStatus.Granted and not PermissionStatus.Restricted)
        {
            throw new PermissionException(
                $"{nameof(Permissions.LocationWhenInUse)} permission was not granted or restricted: {permissionStatus}");
        }

        var providers = manager.GetProviders(true);
        // Throws when only ignored providers, or none at all, are enabled.
        var hasAvailableProvider = providers != null && providers.Any(p => !_ignoredProviders.Contains(p));
        if (!hasAvailableProvider)
        {
            throw new FeatureNotEnabledException("Location services are not enabled on device.");
        }

        var (locationProvider, desiredAccuracy) = GetBestProvider(manager, request.DesiredAccuracy);
        if (string.IsNullOrEmpty(locationProvider))
        {
            return false;
        }
        // Updates are requested from both gps and network when the device has them, whatever the
        // best provider is. The best provider is used only when neither exists, and its accuracy
        // still sets the filter.
        var allProviders = GetLocationManager().GetProviders(false);
        _listeningProviders = new List<string>();
        if (allProviders.Contains("gps"))
        {
            _listeningProviders.Add("gps");
        }

        if (allProviders.Contains("network"))
        {
            _listeningProviders.Add("network");
        }
        if (_listeningProviders.Count == 0)
        {
            _listeningProviders.Add(locationProvider);
        }
        _continuousListener = new ContinuousLocationListener(GetLocationManager(), desiredAccuracy, _listeningProviders)

        {
            LocationHandler = location => _positionChangedSubject.OnNext(location.ToNorratecPosition())
        };

        // Callbacks go to the calling thread's looper when it has one, otherwise to the main
        // looper. RequestLocationUpdates needs a looper on threads that have none.
        var looper = Android.OS.Looper.MyLooper() ?? Android.OS.Looper.MainLooper;

        var min = (long)request.MinimumTime.TotalMilliseconds;
        foreach (var p in _listeningProviders)
        {
            // The distance argument is the accuracy figure in metres. The same listener instance
            // is registered once per provider.
            GetLocationManager().RequestLocationUpdates(p, min, desiredAccuracy, _continuousListener, looper);
        }

        return true;
    }

    private void StopListeningForeground()
    {
        if (!IsListeningForegroundInternal())
        {
            return;
        }

        // Handlers are cleared first, so a callback already queued after removal emits nothing.
        _continuousListener.LocationHandler = null;
        _continuousListener.ErrorHandler = null;
        // If this early return is taken the listener is not nulled, and tracking stays reported as
        // active.
        if (_listeningProviders == null || GetLocationManager() == null)
        {
            return;
        }

        for (var i = 0; i < _listeningProviders.Count; i++)
        {
            // RemoveUpdates(listener) drops every registration of that listener, so one call
            // covers all providers. Further loop passes repeat it.
            GetLocationManager().RemoveUpdates(_continuousListener!);
        }

        // Clearing the listener is what flips IsTrackingDevicePosition to false.
        _continuousListener = null;
    }

    private static (string? lp, float accuracy) GetBestProvider(LocationManager locationManager, GeolocationAccuracy accuracy)
    {
        var criteria = new Criteria
        {
            BearingRequired = false,
            AltitudeRequired = false,
            SpeedRequired = false
        };

        // The figure in metres acts both as the accuracy filter for incoming fixes and as the
        // minimum update distance. For example, Default or Medium gives 250, so a fix reporting
        // 300 m accuracy is dropped.
        var desiredAccuracy = 100;
        switch (accuracy)
        {
            case GeolocationAccuracy.Lowest:
                criteria.Accuracy = Accuracy.NoRequirement;
                criteria.HorizontalAccuracy = Accuracy.NoRequirement;
                criteria.PowerRequirement = Power.NoRequirement;
                desiredAccuracy = 500;
                break;
            case GeolocationAccuracy.Low:
                criteria.Accuracy = Accuracy.Coarse;
                criteria.HorizontalAccuracy = Accuracy.Low;
                criteria.PowerRequirement = Power.Low;
                desiredAccuracy = 500;
                break;
            case GeolocationAccuracy.Default:
            case GeolocationAccuracy.Medium:
                criteria.Accuracy = Accuracy.Coarse;
                criteria.HorizontalAccuracy = Accuracy.Medium;
                criteria.PowerRequirement = Power.Medium;
                desiredAccuracy = 250;
                break;
            case GeolocationAccuracy.High:
                criteria.Accuracy = Accuracy.Fine;
                criteria.HorizontalAccuracy = Accuracy.High;
                criteria.PowerRequirement = Power.High;
                desiredAccuracy = 100;
                break;
            case GeolocationAccuracy.Best:
                criteria.Accuracy = Accuracy.Fine;
                criteria.HorizontalAccuracy = Accuracy.High;
                criteria.PowerRequirement = Power.High;
                desiredAccuracy = 50;
                break;
        }

        // Falls back to the first enabled provider when no provider matches the criteria. The
        // result may still be null.
        var locationProvider = locationManager?.GetBestProvider(criteria, true)
            ?? locationManager?.GetProviders(true)?.FirstOrDefault();

        return new(locationProvider, desiredAccuracy);
    }

    private class ContinuousLocationListener : Java.Lang.Object, ILocationListener, IDisposable
    {
        public Action<Android.Locations.Location>? LocationHandler { get; set; }

        public Action<GeolocationError>? ErrorHandler { get; set; }

        /// <summary>
        /// Holds the enabled providers. The disabled and enabled callbacks lock on it before
        /// changing it.
        /// </summary>
        readonly HashSet<string> _activeProviders = new();
        readonly float _desiredAccuracy;

        public ContinuousLocationListener(LocationManager? manager, float desiredAccuracy, IEnumerable<string> providers)
        {
            _desiredAccuracy = desiredAccuracy;

            foreach (var provider in providers)
            {
                if (manager != null && manager.IsProviderEnabled(provider))
                {
                    _activeProviders.Add(provider);
                }
            }
        }

        public void OnLocationChanged(Android.Locations.Location location)
        {
            // Fixes less precise than the threshold are ignored, so with no accurate fix
            // subscribers get no updates.
            if (location.Accuracy <= _desiredAccuracy)
            {
                LocationHandler?.Invoke(location);
            }
        }

        void ILocationListener.OnProviderDisabled(string provider)
        {
            lock (_activeProviders)
            {
                // An error is raised only when the last active provider goes away, not on each
                // one.
                if (_activeProviders.Remove(provider) && _activeProviders.Count == 0)
                {
                    ErrorHandler?.Invoke(GeolocationError.PositionUnavailable);
                }
            }
        }

        void ILocationListener.OnProviderEnabled(string provider)
        {
            lock (_activeProviders)
            {
                _activeProviders.Add(provider);
            }
        }

        void ILocationListener.OnStatusChanged(string? provider, Availability status, Android.OS.Bundle? extras)
        {
            if (provider == null)
            {
                return;
            }

            // Legacy status callbacks are mapped onto the same enabled and disabled bookkeeping.
            // Statuses other than these two are ignored.
            if (status == Availability.OutOfService)
            {
                ((ILocationListener)this).OnProviderDisabled(provider);
            }
            else if (status == Availability.Available)
            {
                ((ILocationListener)this).OnProviderEnabled(provider);
            }
        }
    }

    #endregion
#else
    #region Platform locations

    // Off Android, the platform parts are MAUI's own geolocation: it tells whether location is
    // switched on and listens for positions in the foreground, one listener for the whole app.

    private bool IsGeolocationAvailableInternal()
    {
        // MAUI tells no more than whether location is switched on; a device with location
        // switched on has a way to locate it.
        return _geolocation.IsEnabled;
    }

    private bool IsGeolocationEnabledInternal()
    {
        return _geolocation.IsEnabled;
    }

    private bool IsListeningForegroundInternal()
    {
        return _geolocation.IsListeningForeground;
    }

    private async Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);

        if (IsListeningForegroundInternal())
        {
            throw new InvalidOperationException("Already listening to location changes.");
        }

        // Subscribed before listening starts, so a position given at once is not missed.
        _geolocation.LocationChanged += OnLocationChanged;

        var isListening = await _geolocation.StartListeningForegroundAsync(
            new Microsoft.Maui.Devices.Sensors.GeolocationListeningRequest(request.DesiredAccuracy, request.MinimumTime));
        if (!isListening)
        {
            _geolocation.LocationChanged -= OnLocationChanged;
        }

        return isListening;
    }

    private void StopListeningForeground()
    {
        if (!IsListeningForegroundInternal())
        {
            return;
        }

        _geolocation.LocationChanged -= OnLocationChanged;
        _geolocation.StopListeningForeground();
    }

    private void OnLocationChanged(object? sender, GeolocationLocationChangedEventArgs e)
    {
        _positionChangedSubject.OnNext(e.Location.ToNorratecPosition());
    }

    #endregion
#endif
}
