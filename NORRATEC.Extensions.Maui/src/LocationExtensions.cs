/*
 * Measures the distance between two optional MAUI locations, and converts a Location into the
 * NorratecPosition model.
 */
using NORRATEC.Interfaces.Models;
using Microsoft.Maui.Devices.Sensors;

namespace NORRATEC.Extensions.Maui;

public static class LocationExtensions
{
    public static double? GetDistanceToTarget(this Location? startPosition, Location? targetPosition, bool returnDistanceInKm = true)
    {
        // Returns null when either location is null; otherwise the result is in kilometres, or in
        // miles when returnDistanceInKm is false.
        if (startPosition != null && targetPosition != null)
        {
            return Location.CalculateDistance(
                startPosition.Latitude,
                startPosition.Longitude,
                targetPosition.Latitude,
                targetPosition.Longitude,
                returnDistanceInKm ? DistanceUnits.Kilometers : DistanceUnits.Miles
            );
        }

        return null;
    }

    public static NorratecPosition ToNorratecPosition(this Location location)
    {
        // Altitude, accuracy and speed are nullable on Location; each missing one becomes 0 here,
        // so an absent value and a real zero give the same result.
        return new NorratecPosition
        {
            Timestamp = location.Timestamp,
            Latitude = location.Latitude,
            Longitude = location.Longitude,
            Altitude = location.Altitude == null ? 0 : location.Altitude.Value,
            Accuracy = location.Accuracy == null ? 0 : location.Accuracy.Value,
            Speed = location.Speed == null ? 0 : location.Speed.Value
        };
    }
}
