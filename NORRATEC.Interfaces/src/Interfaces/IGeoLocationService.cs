using System;
using System.Threading.Tasks;
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Interfaces;

/// <summary>
/// The device's position and the location permission.
/// </summary>
public interface IGeoLocationService
{
    /// <summary>
    /// Whether the position is being listened to.
    /// </summary>
    bool IsTrackingDevicePosition { get; }

    /// <summary>
    /// Whether location is switched on on the device.
    /// </summary>
    bool IsGeolocationEnabled { get; }

    /// <summary>
    /// Tells each change of the location permission state.
    /// </summary>
    IObservable<GeolocationInfo> LocationPermissionGrantedObservable { get; }

    /// <summary>
    /// Tells each new position while the position is tracked.
    /// </summary>
    IObservable<NorratecPosition?> PositionChangedObservable { get; }

    /// <summary>
    /// The current position, then each change of it.
    /// </summary>
    IObservable<NorratecPosition?> ObserveCurrentLocation();

    Task<bool> HasGeolocationPermissionsAsync();

    /// <summary>
    /// Asks the user for the location permission; true when granted.
    /// </summary>
    Task<bool> RequestForLocationPermissionAsync();

    /// <summary>
    /// The permission state now and on each change.
    /// </summary>
    IObservable<GeolocationInfo> ObserveLocationPermissions();

    void StartObserveLocationPermissions();

    void StopObserveLocationPermissions();
}
