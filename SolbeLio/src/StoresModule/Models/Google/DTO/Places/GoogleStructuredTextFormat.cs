/*
 * Main and secondary text of a prediction; RegionSearchModel treats each as optional and falls
 * back to empty strings.
 */
using Newtonsoft.Json;
using SolbeLio.StoresModule.Models.Google.DTO.Geocoding;

namespace SolbeLio.StoresModule.Models.Google.DTO.Places;

public class GoogleStructuredTextFormat
{
    [JsonProperty("mainText")]
    public GoogleText MainText { get; set; }

    [JsonProperty("secondaryText")]
    public GoogleText SecondaryText { get; set; }
}
