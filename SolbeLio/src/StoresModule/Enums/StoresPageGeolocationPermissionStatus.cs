
namespace SolbeLio.StoresModule.Enums;

/// <summary>
/// Defines the different status of geolocation permission for the <see cref="SolbeLio.StoresModule.Views.StoresPage"/>.
/// </summary>
public enum StoresPageGeolocationPermissionStatus
{
    /// <summary>
    /// Loading covers the time before the permission status is known.
    /// </summary>
    Loading,
    NotGranted,
    Granted
}
