/*
 * One autocomplete prediction: the place id plus the place text split into main and secondary
 * parts.
 */
using Newtonsoft.Json;
using SolbeLio.StoresModule.Models.Google.DTO.Geocoding;

namespace SolbeLio.StoresModule.Models.Google.DTO.Places;

public class GooglePlacePrediction
{
    [JsonProperty("placeId")]
    public string PlaceId { get; set; }

    [JsonProperty("structuredFormat")]
    public GoogleStructuredTextFormat StructuredFormat { get; set; }
}
