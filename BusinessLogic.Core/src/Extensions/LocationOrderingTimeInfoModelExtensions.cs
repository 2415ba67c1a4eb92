/*
 * Resolves per-date ordering windows (date, opening time, closing time) against the current time
 * in a location's time zone. CanOrderNow tests whether the entry for the location's current date
 * contains the current time of day. GetNextOrderingDate finds the earliest window still to open,
 * and GetOpeningHours picks between the two and turns the chosen entry into absolute opening and
 * closing DateTimes. GetOpeningHours then looks the entry up again by date, so where dates repeat,
 * the first matching entry in list order wins.
 */
using ApiService.DTO.Location;
using BusinessLogic.Core.Helpers;
using BusinessLogic.Interfaces.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Helpers;

namespace BusinessLogic.Core.Extensions
{
    public static class LocationOrderingTimeInfoModelExtensions
    {
        /// <summary>
        /// Check if able to order now.
        /// </summary>
        public static bool CanOrderNow(this IEnumerable<LocationOrderingTimeInfoModel> orderingTimeInfoModels, string timeZoneId)
        {
            // This is null when the time zone cannot be resolved, and that leads to false.
            var locationTime = TimeZoneHelper.GetLocationCurrentTime(timeZoneId);
            var currentOrderingTimeInfo = locationTime == null ? null : orderingTimeInfoModels?.FirstOrDefault(orderingTimeInfo => orderingTimeInfo.Date == locationTime.Value.Date);
            if (currentOrderingTimeInfo == null)
            {
                return false;
            }
            // Both bounds are inclusive, so with a 09:00–17:00 window, 17:00 exactly still counts.
            // A window whose closing time is before its opening time never matches.
            return currentOrderingTimeInfo.OpeningTime <= locationTime.Value.TimeOfDay && currentOrderingTimeInfo.ClosingTime >= locationTime.Value.TimeOfDay;
        }

        //On this method we considered to get the opening time which has the nearest time value in the near future date.
        //Example. If the date difference is zero then the time will be close to the current time.
        public static DateTime? GetNextOrderingDate(this IEnumerable<LocationOrderingTimeInfoModel> orderingTimeInfoModels, string timeZoneId)
        {
            // Only the location's time of day is used below; the date comparisons use
            // DateTimeProvider.Today.
            var locationTime = TimeZoneHelper.GetLocationCurrentTime(timeZoneId);
            if (locationTime == null)
            {
                return null;
            }
            var today = DateTimeProvider.Today;
            // Today's entries qualify only if they open later than the location's current time,
            // and entries on later dates qualify only if their opening and closing times differ.
            // Example: at 10:00, with 09:00–17:00 today and tomorrow, today has already opened and
            // is skipped, so tomorrow's date is returned.
            var nextOrderingDate = orderingTimeInfoModels.ToList()
                   .Where(orderingTimeInfo => orderingTimeInfo.Date >= today)
                   .OrderBy(orderingTimeInfo => orderingTimeInfo.Date)
                   .ThenBy(orderingTimeInfo => orderingTimeInfo.OpeningTime)
                   .Where(
                 orderingTimeInfo =>
                 ((orderingTimeInfo.Date == today.Date) && (orderingTimeInfo.OpeningTime > locationTime.Value.TimeOfDay)) ||
                 ((orderingTimeInfo.Date != today.Date) && (orderingTimeInfo.OpeningTime != orderingTimeInfo.ClosingTime)))
                   .FirstOrDefault()?.Date;

            if (nextOrderingDate == null)
            {
                return null;
            }
            // Only the whole-day part of the difference is added to today; for example, an entry
            // two days ahead gives today plus 2 days.
            return today.AddDays(((DateTime)nextOrderingDate - today).Days);
        }

        public static NorratecOpeningHoursModel GetOpeningHours(this IEnumerable<LocationOrderingTimeInfoModel> orderingTimeInfoModels, string timeZoneId)
        {
            // A null or empty collection gives null opening hours.
            if (orderingTimeInfoModels.IsNullOrEmpty())
            {
                return null;
            }
            // The input is materialised once, so both helper calls and the lookup below read the
            // same list.
            var orderingTimeInfoModelList = orderingTimeInfoModels.ToList();
            var openingDate = orderingTimeInfoModelList.CanOrderNow(timeZoneId) ? DateTimeProvider.Today : orderingTimeInfoModelList.GetNextOrderingDate(timeZoneId);

            // The date must match exactly; if no entry's Date equals the chosen date, the result
            // is null.
            var orderingTimeInfo = openingDate == null ? null : orderingTimeInfoModelList.FirstOrDefault(orderingTimeInfo => orderingTimeInfo.Date == openingDate);
            if (orderingTimeInfo == null)
            {
                return null;
            }
            // Example: a chosen date D with 09:00 and 17:00 gives D at 09:00 and D at 17:00.
            return new NorratecOpeningHoursModel((DateTime)openingDate + orderingTimeInfo.OpeningTime, (DateTime)openingDate + orderingTimeInfo.ClosingTime);
        }
    }
}
