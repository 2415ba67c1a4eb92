/*
 * Place details reply with a coordinate pair and a formatted address, consumed by
 * RegionSearchModel.SetDetails.
 */
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Places;

public class GooglePlacesPlaceDetailsResponse
{
    [JsonProperty("location")]
    public GoogleLocation Location { get; set; }

    [JsonProperty("formattedAddress")]
    public string FormattedAddress { get; set; }
}
