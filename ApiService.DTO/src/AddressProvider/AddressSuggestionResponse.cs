/*
 * One suggested address with its id, display text and structured parts.
 */
using Newtonsoft.Json;

namespace ApiService.DTO.AddressProvider
{
    public class AddressSuggestionResponse
    {
        public string AddressId { get; set; }
        public string FormattedAddress { get; set; }

        /// <summary>
        /// The structured address travels under the JSON key StructuredAddressDto, not under the
        /// property name.
        /// </summary>
        [JsonProperty("StructuredAddressDto")]
        public StructuredAddressModel StructuredAddress { get; set; }
    }
}
