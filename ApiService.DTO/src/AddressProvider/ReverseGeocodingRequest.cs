/*
 * Asks the chosen address provider for the address at a geolocation.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.AddressProvider
{
    public class ReverseGeocodingRequest
    {
        public AddressProviderType Provider { get; set; }
        public GeolocationModel Geolocation { get; set; }
    }
}
