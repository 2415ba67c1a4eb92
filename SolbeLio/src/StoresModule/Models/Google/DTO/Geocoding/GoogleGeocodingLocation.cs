/*
 * Latitude and longitude read from the "lat" and "lng" fields of a geocoding geometry.
 */
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Geocoding;

public class GoogleGeocodingLocation
{
    [JsonProperty("lat")]
    public double Latitude { get; set; }

    [JsonProperty("lng")]
    public double Longitude { get; set; }
}
