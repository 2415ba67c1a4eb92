/*
 * Asks the chosen address provider to complete a partial address query.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.AddressProvider
{
    public class AutocompleteAddressRequest
    {
        public AddressProviderType Provider { get; set; }
        public string Query { get; set; }
    }
}
