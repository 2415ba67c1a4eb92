/*
 * Body sent for Places autocomplete: the typed input, allowed primary types, region codes and a
 * circular location bias around the user, all filled by GooglePlacesAutocompleteRequestBuilder.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Places;

public class GooglePlacesAutocompleteRequest
{
    [JsonProperty("input")]
    public string Input { get; set; }

    [JsonProperty("includedPrimaryTypes")]
    public IEnumerable<string> IncludedPrimaryTypes { get; set; }

    [JsonProperty("includedRegionCodes")]
    public IEnumerable<string> IncludedRegionCodes { get; set; }

    [JsonProperty("locationBias")]
    public GoogleLocationArea LocationBias { get; set; }
}
