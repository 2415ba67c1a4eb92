/*
 * Relabels a DateTime as UTC while keeping its ticks, so the clock value is not converted.
 */
using System;

namespace ApiService.Common.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime ToApiDateTime(this DateTime date)
        {
            return new DateTime(date.Ticks, DateTimeKind.Utc);
        }
    }
}
