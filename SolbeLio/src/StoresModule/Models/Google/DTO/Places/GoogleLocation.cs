/*
 * Coordinate pair used by the Places payloads, mapped from the "latitude" and "longitude" fields.
 */
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Places;

public class GoogleLocation
{
    [JsonProperty("latitude")]
    public double Latitude { get; set; }
 
    [JsonProperty("longitude")]
    public double Longitude { get; set; }
}
