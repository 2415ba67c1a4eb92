/*
 * Address split into street, building number, unit, city, postcode, country and state strings,
 * plus a geolocation that may be null.
 */
namespace ApiService.DTO.AddressProvider
{
    public class StructuredAddressModel
    {
        public string Street { get; set; }
        public string BuildingNumber { get; set; }
        public string Unit { get; set; }
        public string City { get; set; }
        public string Postcode { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public GeolocationModel Geolocation { get; set; }
    }
}
