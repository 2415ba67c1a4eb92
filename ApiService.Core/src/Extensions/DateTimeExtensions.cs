/*
 * Formats a DateTime for URLs as year-month-day, a T, then hours, minutes and seconds, optionally
 * followed by a fixed ".0Z" suffix.
 */
using System;

namespace ApiService.Core.Extensions
{
    public static class DateTimeExtensions
    {
        public static string ToUrlParameter(this DateTime date, bool includeTimeZone = false)
        {
            if (!includeTimeZone) return date.ToString("yyyy-MM-ddTHH:mm:ss");

            return date.ToString("yyyy-MM-ddTHH:mm:ss.0Z");
        }
    }
}
