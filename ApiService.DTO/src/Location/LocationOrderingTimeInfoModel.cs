/*
 * One ordering day of a location: its weekday and date, opening and closing times as TimeSpan
 * values, and its pickup windows, which are null unless assigned.
 */
using System;
using System.Collections.Generic;

namespace ApiService.DTO.Location
{
    public class LocationOrderingTimeInfoModel
    {
        public DayOfWeek DayOfWeek { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan OpeningTime { get; set; }
        public TimeSpan ClosingTime { get; set; }

        public IEnumerable<LocationOrderingPickupTimeInfoModel> PickupTimes { get; set; }
    }
}
