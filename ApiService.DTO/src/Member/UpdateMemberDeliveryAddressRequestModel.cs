/*
 * Carries the full set of delivery address fields for an update. All strings stay null when unset,
 * and IsDefault is false unless set.
 */
namespace ApiService.DTO.Member
{
    /// <summary>
    /// Request to update resource
    /// </summary>
    public class UpdateMemberDeliveryAddressRequestModel
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string BuildingNumber { get; set; }
        public string State { get; set; }
        public string Unit { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Postcode { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable, so an address can be sent without coordinates.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string ExtraDropOffInstructions { get; set; }
        public bool IsDefault { get; set; }
    }
}
