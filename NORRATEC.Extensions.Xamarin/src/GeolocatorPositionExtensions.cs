/*
 * Converts a Geolocator plugin Position into a NorratecPosition by copying all eight fields:
 * timestamp, coordinates, altitude, both accuracies, heading and speed.
 */
namespace NORRATEC.Extensions.Xamarin
{
    using NORRATEC.Interfaces.Models;
    using Plugin.Geolocator.Abstractions;

    public static class GeolocatorPositionExtensions
    {
        public static NorratecPosition ToNorratecPosition(this Position position)
        {
            // A null position maps to null instead of throwing, so a missing fix passes through
            // unchanged.
            if (position == null)
            {
                return null;
            }

            return new NorratecPosition
            {
                Timestamp = position.Timestamp,
                Latitude = position.Latitude,
                Longitude = position.Longitude,
                Altitude = position.Altitude,
                AltitudeAccuracy = position.AltitudeAccuracy,
                Accuracy = position.Accuracy,
                Heading = position.Heading,
                Speed = position.Speed
            };
        }
    }
}
