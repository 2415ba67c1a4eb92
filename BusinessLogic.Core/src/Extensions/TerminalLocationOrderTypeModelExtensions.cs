/*
 * Finds an order type's pickup lead time in minutes. A positive default preparation time wins.
 * Otherwise the value comes from the schedule, and unlike the location version there is no
 * separate MinimumPickupTime step.
 */
using System.Linq;
using ApiService.DTO.Location;
using ApiService.DTO.OnlineOrder;
using MITAREL.Agnostics.Abstractions.Helpers;
using NORRATEC.Extensions;

namespace BusinessLogic.Core.Extensions
{
    public static class TerminalLocationOrderTypeModelExtensions
    {
        public static int? GetPickupTime(this TerminalLocationOrderTypeModel orderTypeModel)
        {
            if (orderTypeModel.DefaultOnlineOrderPreparationTimeInMinutes > 0)
            {
                return orderTypeModel.DefaultOnlineOrderPreparationTimeInMinutes;
            }

            // Uses the first window on today's weekday that contains the current time, and gives
            // null when none matches.
            return orderTypeModel.OrderingTimeInfo?.FirstOrDefault(timeInfo =>
                    timeInfo.DayOfWeek == DateTimeProvider.Now.DayOfWeek)?
                .PickupTimes?.FirstOrDefault(
                    pickupTime =>
                        DateTimeProvider.Now.TimeOfDay.IsBetween(pickupTime.From,
                            pickupTime.To))?.MinimumPickupTime;
        }
    }
}
