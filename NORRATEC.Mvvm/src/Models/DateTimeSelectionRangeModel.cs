/*
 * Builds the selectable times for one date by stepping from a rounded-up start to an inclusive
 * end. It then splits the times into AM times and PM times, with the PM ones shifted onto a
 * 12-hour clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Extensions;

namespace NORRATEC.Mvvm.Models
{
	public class DateTimeSelectionRangeModel
	{
		public DateTime Date { get; }

		public TimeSpan StartTime { get; }

		public TimeSpan EndTime { get; }

		public IReadOnlyCollection<TimeSpan> AvailableSpans { get; }

		public IReadOnlyCollection<TimeSpan> AmSpans { get; }

		public IReadOnlyCollection<TimeSpan> PmSpans { get; }

		public DateTimeSelectionRangeModel(DateTime date, TimeSpan startTime, TimeSpan endTime, int minuteInterval)
		{
			Date = date;
			StartTime = startTime;
			EndTime = endTime;

			AvailableSpans = GetAvailableTimes(minuteInterval);

			AmSpans = AvailableSpans.Where(span => span.IsAm()).ToReadOnlyList();

			// Except also drops duplicates. Then 13:30 becomes 1:30, while 12:15 keeps its value
			// because hour 12 is not shifted.
			PmSpans = AvailableSpans.Except(AmSpans).Select(span => span.Subtract(span.Hours == 12 ? TimeSpan.Zero : TimeSpan.FromHours(12))).ToReadOnlyList();
		}

		private IReadOnlyCollection<TimeSpan> GetAvailableTimes(int minuteInterval)
		{
			List<TimeSpan> times = new();

			TimeSpan timeToIterate = StartTime.RoundUp(minuteInterval);

			TimeSpan interval = TimeSpan.FromMinutes(minuteInterval);

			// The end is inclusive: a rounded start of 9:00, an end of 10:00 and a 30-minute step
			// give 9:00, 9:30 and 10:00. The loop ends only for a positive minuteInterval.
			while (timeToIterate <= EndTime)
			{
				times.Add(timeToIterate);

				timeToIterate = timeToIterate.Add(interval);
			}

			return times;
		}
	}
}
