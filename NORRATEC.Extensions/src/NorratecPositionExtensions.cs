/*
 * Extension that measures the great-circle distance between two positions, handing the work to the
 * unit converters for either kilometres or miles.
 */
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Extensions
{
    public static class NorratecPositionExtensions
    {
        public static double? GetDistanceToTarget(this NorratecPosition startPosition, NorratecPosition targetPosition, bool returnDistanceInKm = true)
        {
            // If either position is null, the result is null rather than a distance, so callers
            // must handle a missing value.
            if (startPosition != null && targetPosition != null)
            {
                return CalculateDistance(
                    startPosition.Latitude,
                    startPosition.Longitude,
                    targetPosition.Latitude,
                    targetPosition.Longitude,
                    returnDistanceInKm);
            }

            return default;
        }

        private static double CalculateDistance(
            double latitudeStart,
            double longitudeStart,
            double latitudeEnd,
            double longitudeEnd,
            bool returnDistanceInKm)
        {
            // The flag picks the unit; miles are derived from the kilometre result, not computed
            // separately.
            return returnDistanceInKm
                ? NorratecUnitConverters.CoordinatesToKilometers(latitudeStart, longitudeStart, latitudeEnd, longitudeEnd)
                : NorratecUnitConverters.CoordinatesToMiles(latitudeStart, longitudeStart, latitudeEnd, longitudeEnd);
        }
    }
}
