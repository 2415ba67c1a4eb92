/*
 * Resolves a time zone id and returns the current time in that zone. It returns null when the id
 * is empty, cannot be resolved, or the conversion fails.
 */
using System;
using TimeZoneConverter;
using MITAREL.Agnostics.Abstractions.Helpers;

namespace BusinessLogic.Core.Helpers
{
	public static class TimeZoneHelper
	{
		public static DateTime? GetLocationCurrentTime(string timeZoneId)
		{
			if (string.IsNullOrEmpty(timeZoneId))
				return null;

			// try TimeZoneInfo directly
			TimeZoneInfo timeZone = null;
			// Direct lookup is tried first; only if it fails is the id read as a Windows id and
			// mapped to IANA.
			if (TZConvert.TryGetTimeZoneInfo(timeZoneId, out var ianaTimeZone))
			{
				timeZone = ianaTimeZone;
			}
			else
			{
				// try the id as a Windows time zone and convert to IANA
				if (TZConvert.TryWindowsToIana(timeZoneId, out var convertedIanaTimeZoneId) &&
					TZConvert.TryGetTimeZoneInfo(convertedIanaTimeZoneId, out var baseIanaTimeZone))
				{
					timeZone = baseIanaTimeZone;
				}
			}

			if (timeZone == null)
				return null;

			try
			{
				var utc = DateTimeProvider.UtcNow;
				// Converts DateTimeProvider's UTC time to the zone; any exception here yields null
				// instead of propagating.
				return TimeZoneInfo.ConvertTime(utc, TimeZoneInfo.Utc, timeZone);
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
