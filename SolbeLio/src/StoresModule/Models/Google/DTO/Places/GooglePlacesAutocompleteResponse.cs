/*
 * Autocomplete reply, read from the "suggestions" array of GoogleSuggestion entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Places;

public class GooglePlacesAutocompleteResponse
{
    [JsonProperty("suggestions")]
    public IEnumerable<GoogleSuggestion> Suggestions { get; set; }
}
