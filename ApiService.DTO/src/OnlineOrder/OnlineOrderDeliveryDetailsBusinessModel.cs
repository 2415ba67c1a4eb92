/*
 * Holds the delivery address, optional coordinates, instructions and timing for one order, found
 * by OrderId.
 */
using ApiService.DTO.Enums;
using System;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderDeliveryDetailsBusinessModel
    {
        public long OrderId { get; set; }
        public string Street { get; set; }
        public string Building { get; set; }
        public string Unit { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string PostCode { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable, so an address may have no coordinates; check both
        /// before using them.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string ExtraInstructions { get; set; }
        public string ExtraPickupInstructions { get; set; }
        public string ExtraDropOffInstructions { get; set; }
        public DateTime DesiredDeliveryTime { get; set; }
        /// <summary>
        /// Stays null until an actual time is set, whereas DesiredDeliveryTime is non-nullable and
        /// reads as DateTime.MinValue when never set.
        /// </summary>
        public DateTime? ActualDeliveryTime { get; set; }
        public int EstimatedDeliveryTimeInMinutes { get; set; }
        public DeliverableAction DeliverableAction { get; set; }
        /// <summary>
        /// Nullable, so an order may have no tracking identifier.
        /// </summary>
        public Guid? TrackingGuid { get; set; }
        public string ExternalQuoteId { get; set; }
    }
}
