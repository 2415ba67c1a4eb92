using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using ApiService.DTO.Tags;

namespace ApiService.DTO.Location
{
    /// <summary>
    /// Flat location record. VenueNo, coordinates and the future-ordering limits are nullable and
    /// may be unset.
    /// </summary>
    public class OnlineOrderingLocationModel
    {
        /// <summary>
        /// Address of the restaurant for an Order
        /// </summary>
        public int LocationNo { get; set; }
        /// <summary>
        /// Nullable, so a location need not belong to a venue.
        /// </summary>
        public int? VenueNo { get; set; }
        public string LocationDescription { get; set; }
        public string StreetAddress { get; set; }
        public bool LocationMELLANIAIsActive { get; set; }
        /// <summary>
        /// Price level id. Plain int, so it defaults to 0 when unset.
        /// </summary>
        public int EOIPriceLevelID { get; set; }
        public string LocationCode { get; set; }
        public string LocationEmail { get; set; }
        public string LocationPhone { get; set; }
        public string GLCode { get; set; }
        public string VenueGLID { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PostCode { get; set; }
        /// <summary>
        /// Latitude and longitude are nullable, so a location can lack coordinates for distance
        /// checks.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        /// <summary>
        /// Opening times are TimeSpans with no zone, so this id is needed to read them correctly.
        /// </summary>
        public string TimeZoneId { get; set; }
        public string LocationFriendlyName { get; set; }
        public string LocationNotes { get; set; }
        public string MerchantID { get; set; }
        public string GooglePlacesID { get; set; }
        public string ExternalLocationID { get; set; }
        public string SAPCustomerID { get; set; }
        /// <summary>
        /// Enum status, separate from the LocationMELLANIAIsActive flag above.
        /// </summary>
        public OnlineOrderingStatus OnlineOrderingStatus { get; set; }

        public string Suburb { get; set; }
        public int? TableLayoutId { get; set; }
        /// <summary>
        /// Flag supplied by the service, not worked out here from OrderingTimeInfo.
        /// </summary>
        public bool IsOpenNow { get; set; }

        /// <summary>
        /// Same field name and type as the per-window value in LocationOrderingPickupTimeInfoModel.
        /// </summary>
        public int MinimumPickupTime { get; set; }
        public IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; set; }

        public IEnumerable<VenueTagModel> VenueTags { get; set; }
        public IEnumerable<LocationTagModel> LocationTags { get; set; }

        /// <summary>
        /// Minimal days ahead of time for future ordering
        /// </summary>
        public int? FutureOrderingMinDaysAhead { get; set; }

        /// <summary>
        /// Maximum days ahead of time for future ordering
        /// </summary>
        public int? FutureOrderingMaxDaysAhead { get; set; }

        /// <summary>
        /// <see cref="OrderTypeBusinessModel"/>
        /// </summary>
        public IEnumerable<TerminalLocationOrderTypeModel> OrderTypes { get; set; }


        /// <summary>
        /// Virtual brands used at his terminal
        /// </summary>
        public IEnumerable<VirtualLocationBusinessModel> VirtualLocations { get; set; }

        /// <summary>
        /// Gets a default order preparation time in minutes. For orders where there is no specific product defined.
        /// </summary>
        public int OnlineOrderDefaultPreparationTimeInMinutes { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.AvailablePickupTimeSchemaModel"/>
        /// </summary>
        public AvailablePickupTimeSchemaModel AvailablePickupTimes { get; set; }

        /// <summary>
        /// Delivery Radius for the onlie ordering restaurant
        /// </summary>
        public double DeliveryRadius { get; set; }

        /// <summary>
        /// Unit for DeliveryRadius. The radius value means nothing without it.
        /// </summary>
        public DeliveryRadiusUnitType DeliveryRadiusUnitType { get; set; }

        /// <summary>
        /// MessageOnArrival setup model
        /// </summary>
        public MessageOnArrivalSetupModel MessageOnArrivalSetup { get; set; }
    }
}
