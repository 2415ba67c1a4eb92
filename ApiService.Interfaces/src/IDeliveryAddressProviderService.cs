/*
 * Offers address autocomplete, validation and reverse geocoding, all as POST request-info builders
 * with async ServiceResult counterparts. Autocomplete and reverse geocoding share
 * AddressSuggestionsModel as their result, so the same code can handle both, and none of these
 * calls takes a CancellationToken.
 */
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.AddressProvider;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface IDeliveryAddressProviderService
    {
        PostRequestInfo<AddressSuggestionsModel> GetAutocompleteAddressRequestInfo(AutocompleteAddressRequest request);
        PostRequestInfo<ValidateAddressResponse> GetValidateAddressRequestInfo(ValidateAddressRequest request);
        PostRequestInfo<AddressSuggestionsModel> GetReverseGeocodingRequestInfo(ReverseGeocodingRequest request);

        Task<ServiceResult<AddressSuggestionsModel>> AutocompleteAddressAsync(AutocompleteAddressRequest request);
        Task<ServiceResult<ValidateAddressResponse>> ValidateAddressAsync(ValidateAddressRequest request);
        Task<ServiceResult<AddressSuggestionsModel>> ReverseGeocodingAsync(ReverseGeocodingRequest request);
    }
}
