/*
 * Opening and closing times for one day at the location given by LocationId; the day is carried
 * both as a DayOfWeek and as a full Date.
 */
using System;

namespace ApiService.DTO.Location
{
    public class OpeningHoursModel
    {
        public DayOfWeek DayOfWeek { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan OpeningTime { get; set; }
        public TimeSpan ClosingTime { get; set; }
        /// <summary>
        /// LocationNo
        /// </summary>
		public int LocationId { get; set; }
    } 
}
