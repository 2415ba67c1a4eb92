/*
 * Single autocomplete suggestion that wraps its place prediction.
 */
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Places;

public class GoogleSuggestion
{    
    [JsonProperty("placePrediction")]
    public GooglePlacePrediction PlacePrediction { get; set; }
}
