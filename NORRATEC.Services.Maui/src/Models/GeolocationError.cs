/*
 * Kinds of geolocation failure: position unavailable or access not authorized.
 */
namespace NORRATEC.Services.Maui.Models;

public enum GeolocationError
{
    PositionUnavailable,
    Unauthorized
}
