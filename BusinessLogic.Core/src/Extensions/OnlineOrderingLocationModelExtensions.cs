/*
 * Finds a location's pickup lead time in minutes, or null when none can be found.
 */
using System.Linq;
using ApiService.DTO.Location;
using MITAREL.Agnostics.Abstractions.Helpers;
using NORRATEC.Extensions;

namespace BusinessLogic.Core.Extensions
{
    public static class OnlineOrderingLocationModelExtensions
    {
        /// <summary>
        /// The default preparation time wins if it is positive, then MinimumPickupTime if it is
        /// positive. Otherwise the time comes from today's schedule.
        /// </summary>
        public static int? GetPickupTime(this OnlineOrderingLocationModel onlineOrderingLocationModel)
        {
            if (onlineOrderingLocationModel.OnlineOrderDefaultPreparationTimeInMinutes > 0)
            {
                return onlineOrderingLocationModel.OnlineOrderDefaultPreparationTimeInMinutes;
            }

            if (onlineOrderingLocationModel.MinimumPickupTime > 0)
            {
                return onlineOrderingLocationModel.MinimumPickupTime;
            }

            // This is the minimum of the first pickup window for today's weekday that contains the
            // current time of day; there is no result when today has no entry or no window
            // matches.
            return onlineOrderingLocationModel.OrderingTimeInfo?.FirstOrDefault(timeInfo =>
                    timeInfo.DayOfWeek == DateTimeProvider.Now.DayOfWeek)?
                .PickupTimes?.FirstOrDefault(
                    pickupTime =>
                        DateTimeProvider.Now.TimeOfDay.IsBetween(pickupTime.From,
                            pickupTime.To))?.MinimumPickupTime;
        }
    }
}
