/*
 * One pickup window, with From and To as TimeSpan values, plus an integer minimum pickup time.
 */
using System;

namespace ApiService.DTO.Location
{
    public class LocationOrderingPickupTimeInfoModel
    {
        public TimeSpan From { get; set; }
        public TimeSpan To { get; set; }
        public int MinimumPickupTime { get; set; }
    }
}
