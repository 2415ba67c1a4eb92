/*
 * Works out a location's ordering status and timing from its per-date ordering time info, its time
 * zone and its closing-time buffer. GetLocationStatus runs its checks in a fixed order. It first
 * asks whether the ordering window covers the location's current time, then whether any order type
 * can be used now or later, then whether today has a closing time, and last whether that closing
 * time falls within the buffer. GetTimeToStatusChange and GetOpeningHours both rely on the
 * opening-hours lookup in LocationOrderingTimeInfoModelExtensions, and ToOpenMapArgs copies the
 * address and position into map arguments.
 */
using ApiService.DTO.Location;
using BusinessLogic.Core.Helpers;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Interfaces.Models;
using System;
using System.Linq;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Helpers;

namespace BusinessLogic.Core.Extensions
{
    public static class LocationModelExtensions
    {
        public static LocationStatus GetLocationStatus(this ILocationModel location)
        {
            // This check comes first, so a location outside its current ordering window reports
            // Closed even when an order type would still allow future ordering.
            if (!location.OrderingTimeInfo.CanOrderNow(location.TimeZoneId))
            {
                return LocationStatus.Closed;
            }
            // This is reached only while the window is open: OrderingNotAvailable means that no
            // order type allows ordering now or in the future.
            if (!location.OrderTypes.Any(orderType => orderType.CanOrderNow() || orderType.IsFutureOrderingAvailable()))
            {
                return LocationStatus.OrderingNotAvailable;
            }
            // Today here comes from DateTimeProvider, not from the location-time helper that
            // CanOrderNow uses above; a missing entry or a null closing time gives Closed.
            var currentClosingTime = location.OrderingTimeInfo.FirstOrDefault(orderingTimeInfo => orderingTimeInfo.Date == DateTimeProvider.Today)?.ClosingTime;
            if (currentClosingTime == null)
            {
                return LocationStatus.Closed;
            }
            // Example: closing at 21:00, now 20:45 and a 30-minute buffer leave 15 minutes, which
            // is at most the buffer, so the result is ClosingSoon; at 20:15 the 45 minutes exceed
            // the buffer and the result is Open.
            if ((currentClosingTime.Value - DateTimeProvider.Now.TimeOfDay) <= location.ClosingTimeBuffer)
            {
                return LocationStatus.ClosingSoon;
            }
            return LocationStatus.Open;
        }

        /// <summary>
        /// Returns the time until the nearest future boundary: opening, closing minus the buffer
        /// (the ClosingSoon point), or closing. It returns null when the opening hours or the
        /// location's current time are unavailable, or when every boundary has passed.
        /// </summary>
        public static TimeSpan? GetTimeToStatusChange(this ILocationModel location)
        {
            var currentOpeningHours = location.GetOpeningHours();
            if (currentOpeningHours == null)
            {
                return null;
            }

            //Note: current time is converted into Location's time zone.
            var currentTime = TimeZoneHelper.GetLocationCurrentTime(location.TimeZoneId);
            if (currentTime == null)
            {
                return null;
            }

            // Example: opening 09:00, closing 21:00, a 30-minute buffer and now 20:00 give -11h,
            // 30min and 1h; the filter drops non-positive and null spans, so 30 minutes is
            // returned.
            var possibleTimeToStatusChanges = new TimeSpan?[]{
                currentOpeningHours.OpeningTime - currentTime,
                currentOpeningHours.ClosingTime - location.ClosingTimeBuffer - currentTime,
                currentOpeningHours.ClosingTime - currentTime,
            }.Where(timeToStatusChanged => timeToStatusChanged?.TotalMilliseconds > 0).ToList();
            if (!possibleTimeToStatusChanges.Any())
            {
                return null;
            }
            var timeToStatusChange = possibleTimeToStatusChanges.Min();
            return timeToStatusChange > TimeSpan.Zero ? timeToStatusChange : null;
        }

        /// <summary>
        /// Uses today's hours when ordering is possible now, otherwise the hours of the next
        /// ordering date.
        /// </summary>
        public static NorratecOpeningHoursModel GetOpeningHours(this ILocationModel location)
        {
            return location.OrderingTimeInfo.GetOpeningHours(location.TimeZoneId);
        }

        public static OpenMapArgs ToOpenMapArgs(this ILocationModel location)
        {
            return new OpenMapArgs
            {
                Address = location.Address,
                Position = location.Position,
            };
        }
    }
}
