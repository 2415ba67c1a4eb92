/*
 * Converts a NorratecPosition into one of two external types: a Geolocator Position with every
 * field copied, or a map Position with latitude and longitude only.
 */
namespace NORRATEC.Extensions.Xamarin
{
    using NORRATEC.Interfaces.Models;
    using Plugin.Geolocator.Abstractions;
    using MapPosition = global::Xamarin.Forms.Maps.Position;

    public static class NorratecPositionExtensions
    {
        /// <summary>
        /// Copies all fields one to one, so a round trip with ToNorratecPosition keeps the values.
        /// </summary>
        public static Position ToGeolocatorPosition(this NorratecPosition norratecPosition)
        {
            return new Position
            {
                Timestamp = norratecPosition.Timestamp,
                Latitude = norratecPosition.Latitude,
                Longitude = norratecPosition.Longitude,
                Altitude = norratecPosition.Altitude,
                AltitudeAccuracy = norratecPosition.AltitudeAccuracy,
                Accuracy = norratecPosition.Accuracy,
                Heading = norratecPosition.Heading,
                Speed = norratecPosition.Speed
            };
        }

        public static MapPosition ToMapPosition(this NorratecPosition norratecPosition)
        {
            // Altitude, accuracies, heading, speed and timestamp are dropped here, so converting
            // back with the map ToNorratecPosition yields only coordinates.
            return new MapPosition(norratecPosition.Latitude, norratecPosition.Longitude);
        }
    }
}
