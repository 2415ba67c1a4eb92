namespace NORRATEC.Interfaces.Models;

/// <summary>
/// Whether the device can locate the user: location must be available, switched on and permitted.
/// </summary>
public sealed record GeolocationInfo(
    bool IsGeolocationAvailable,
    bool IsGeolocationEnabled,
    bool IsGeolocationPermissionGranted)
{
    public bool HasGeolocationPermissions => IsGeolocationAvailable && IsGeolocationEnabled && IsGeolocationPermissionGranted;
}
