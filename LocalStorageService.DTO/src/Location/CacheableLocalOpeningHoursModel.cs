/*
 * Holds a cacheable copy of one location's opening hours for a single day, built field by field
 * from an OpeningHoursModel, with a parameterless constructor for LiteDB. Nothing checks that
 * DayOfWeek matches Date or that ClosingTime falls after OpeningTime.
 */
using ApiService.DTO.Location;
using System;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.Location
{
    public class CacheableLocalOpeningHoursModel : CacheableItem
    {
        public DayOfWeek DayOfWeek { get; set; }

        public DateTime Date { get; set; }

        public TimeSpan OpeningTime { get; set; }

        public TimeSpan ClosingTime { get; set; }

        public int LocationId { get; set; }

        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalOpeningHoursModel() { }

        public CacheableLocalOpeningHoursModel(OpeningHoursModel model)
        {
            LocationId = model.LocationId;
            DayOfWeek = model.DayOfWeek;
            Date = model.Date;
            OpeningTime = model.OpeningTime;
            ClosingTime = model.ClosingTime;
        }
    }
}
