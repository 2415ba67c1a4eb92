/*
 * Geometry of a reverse geocoding result, holding only its location point.
 */
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Geocoding;

public class GoogleGeometry
{
    [JsonProperty("location")]
    public GoogleGeocodingLocation Location { get; set; }
}
