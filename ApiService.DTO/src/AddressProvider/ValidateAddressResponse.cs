/*
 * Validated address text plus its structured parts, read from the JSON key StructuredAddressDto.
 */
using Newtonsoft.Json;

namespace ApiService.DTO.AddressProvider
{
    public class ValidateAddressResponse
    {
        public string FormattedAddress { get; set; }

        [JsonProperty("StructuredAddressDto")]
        public StructuredAddressModel StructuredAddress { get; set; }
    }
}
