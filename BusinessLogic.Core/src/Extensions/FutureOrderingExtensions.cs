/*
 * Decides, from the ordering windows of a location and its order types, whether ordering ahead or
 * for a later day is possible, and how long until that answer may change. Every time check is
 * measured against DateTimeProvider's clock. Location-level answers are true when any of the
 * location's order types qualifies. Private helpers find the earliest upcoming order-ahead start
 * and test the configured range of days ahead.
 */
using System;
using System.Linq;
using ApiService.DTO.Location;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Interfaces.Models;
using MITAREL.Agnostics.Abstractions.Helpers;

namespace BusinessLogic.Core.Extensions
{
    public static class FutureOrderingExtensions
    {
        public static bool IsFutureOrderingConfigured(this IFutureOrderingOrderType orderType)
        {
            // A negative minimum or maximum counts as not configured; zero is allowed, so today
            // can fall in range.
            return orderType.IsEnabledForFutureOrdering && orderType.FutureOrderingMinDaysAhead >= 0 && orderType.FutureOrderingMaxDaysAhead >= 0;
        }

        public static bool IsFutureOrderingConfigured(this IFutureOrderingLocation location)
        {
            return location.FutureOrderingMinDaysAhead >= 0 && location.FutureOrderingMaxDaysAhead >= 0;
        }

        public static bool IsFutureOrderingAvailable(this IFutureOrderingLocation location)
        {
            // True as soon as one order type of the location is configured and has an ordering day
            // inside its range.
            return location.OrderTypes.Any(orderType => IsFutureOrderingAvailable((IFutureOrderingOrderType)orderType));
        }

        public static bool CanOrderAhead(this IFutureOrderingLocation location)
        {
            // True when any order type opens within its own order-ahead buffer from now.
            return location.OrderTypes.Any(orderType => IsInOrderAheadInterval(orderType));
        }

        public static bool IsFutureOrderingAvailable(this IFutureOrderingOrderType orderType)
        {
            return orderType.IsFutureOrderingConfigured() && orderType.IsInFutureOrderingInterval();
        }

        public static TimeSpan GetTimeToStatusChanged(this IFutureOrderingLocation location)
        {
            // Takes the sooner of the status change and the order-ahead start, each pushed one
            // second later so the wait ends just past the change. When either one is unknown, it
            // falls back to one day. Example: 10 minutes and unknown give 10 minutes 1 second.
            var locationTimeToStatusChanged = location.GetTimeToStatusChange()?.Add(TimeSpan.FromSeconds(1)) ?? TimeSpan.FromDays(1);
            var orderAheadTimeToStartChanged = location.GetTimeToOrderAheadStart()?.Add(TimeSpan.FromSeconds(1)) ?? TimeSpan.FromDays(1);
            return locationTimeToStatusChanged < orderAheadTimeToStartChanged ? locationTimeToStatusChanged : orderAheadTimeToStartChanged;
        }

        public static TimeSpan? GetTimeToOrderAheadStart(this IFutureOrderingLocation location)
        {
            var nextOrderAheadDate = location.GetNextOrderAheadDate();
            // No upcoming window means there is no start time to count down to.
            if (nextOrderAheadDate == null)
                return null;

            var timeToOrderAheadStart = nextOrderAheadDate - DateTimeProvider.Now;
            // A start that is now or already past yields null rather than a zero or negative span.
            return timeToOrderAheadStart <= TimeSpan.Zero ? null : nextOrderAheadDate - DateTimeProvider.Now;
        }

        public static bool IsInOrderAheadInterval(this IFutureOrderingOrderType orderType)
        {
            var openingHours = orderType.GetOpeningHours();
            // Missing opening hours, or an opening time already reached, means the order type is
            // not in the order-ahead interval.
            if (openingHours == null || openingHours.OpeningTime <= DateTimeProvider.Now)
                return false;

            // Example: opening at 11:00, now 10:40, buffer 30 minutes; 20 minutes is within 30, so
            // the result is true.
            return openingHours.OpeningTime - DateTimeProvider.Now <= orderType.OrderAheadBuffer;
        }

        private static DateTime? GetNextOrderAheadDate(this IFutureOrderingLocation location)
        {
            // Gathers the windows of all order types and skips those whose opening equals their
            // closing. For today it keeps only windows whose opening minus the location buffer is
            // still ahead of now. The earliest by date, then by opening time, wins.
            var orderAheadWindow = location.OrderTypes
                .SelectMany(orderType => ((IFutureOrderingOrderType)orderType).OrderingTimeInfo)
                .Where(orderingTimeInfo => orderingTimeInfo.OpeningTime != orderingTimeInfo.ClosingTime &&
                                           (orderingTimeInfo.Date != DateTimeProvider.Today ||
                                           orderingTimeInfo.Date == DateTime.Today &&
                                           orderingTimeInfo.OpeningTime - location.OrderAheadBuffer > DateTimeProvider.Now.TimeOfDay))
                .OrderBy(orderingTimeInfo => orderingTimeInfo.Date)
                .ThenBy(orderingTimeInfo => orderingTimeInfo.OpeningTime)
                .FirstOrDefault();

            // Rebuilds the date as today plus the day difference, then adds the opening time minus
            // the buffer. Example: a window tomorrow opening at 09:00 with a 15-minute buffer
            // gives tomorrow at 08:45.
            return orderAheadWindow != null
                ? (DateTime?)DateTimeProvider.Today.AddDays((orderAheadWindow.Date - DateTimeProvider.Today.Date).Days).Add(orderAheadWindow.OpeningTime - location.OrderAheadBuffer)
                : null;
        }

        private static bool IsInFutureOrderingInterval(this IFutureOrderingOrderType orderType)
        {
            var currentDateTime = DateTimeProvider.Now;
            // Keeps the days whose distance from today, in days, lies within the minimum and
            // maximum inclusive. Example: minimum 0 and maximum 2 keep today, tomorrow and the day
            // after.
            var availableDays = orderType.OrderingTimeInfo.Where(timeInfo => (timeInfo.Date - currentDateTime.Date).TotalDays >= orderType.FutureOrderingMinDaysAhead &&
                                                                                  (timeInfo.Date - currentDateTime.Date).TotalDays <= orderType.FutureOrderingMaxDaysAhead).ToList();
            // When exactly one day is in range and it is today, the answer also depends on the
            // order-ahead interval and on today's window narrowed by the pickup schema offsets.
            // Otherwise any day in range is enough.
            if (availableDays.Count == 1)
            {
                var currentDay = availableDays.FirstOrDefault(availableDay => availableDay.Date == currentDateTime.Date);
                if (currentDay != null)
                {
                    return IsInOrderAheadInterval(orderType) || (currentDay.OpeningTime + TimeSpan.FromMinutes(orderType.AvailablePickupTimeSchema.OrderingTimeStartOffsetInMinutes) +
                                                                 TimeSpan.FromMinutes(orderType.AvailablePickupTimeSchema.DelayFirstTickAfterAsapInMinutes) <= currentDateTime.TimeOfDay) &&
                           (currentDay.ClosingTime - TimeSpan.FromMinutes(orderType.AvailablePickupTimeSchema.OrderingTimeEndOffsetInMinutes) >= currentDateTime.TimeOfDay);
                }
            }

            return availableDays.Any();
        }
    }
}
