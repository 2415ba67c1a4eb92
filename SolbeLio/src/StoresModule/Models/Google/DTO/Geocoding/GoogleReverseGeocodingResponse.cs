/*
 * Top-level reverse geocoding reply; each entry in "results" becomes a
 * GoogleReverseGeocodingResult.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Geocoding;

public class GoogleReverseGeocodingResponse
{
    [JsonProperty("results")]
    public IEnumerable<GoogleReverseGeocodingResult> Results { get; set; }
}
