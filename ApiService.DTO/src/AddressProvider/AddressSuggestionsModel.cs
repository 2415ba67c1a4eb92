/*
 * Wraps the list of address suggestions.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ApiService.DTO.AddressProvider
{
    public class AddressSuggestionsModel
    {
        /// <summary>
        /// Newtonsoft reads and writes this list under the exact key given in the attribute, so
        /// renaming the property does not change the wire name.
        /// </summary>
        [JsonProperty("AddressSugestions")]
        public IEnumerable<AddressSuggestionResponse> AddressSuggestions { get; set; }
    }
}
