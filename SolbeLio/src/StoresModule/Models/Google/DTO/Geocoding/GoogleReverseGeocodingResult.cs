/*
 * One reverse geocoding result with place id, formatted address and geometry; RegionSearchModel
 * reads all three, including the geometry's location.
 */
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Geocoding;

public class GoogleReverseGeocodingResult
{
    [JsonProperty("place_id")]
    public string PlaceId { get; set; }

    [JsonProperty("formatted_address")]
    public string FormattedAddress { get; set; }

    [JsonProperty("geometry")]
    public GoogleGeometry Geometry { get; set; }
}
