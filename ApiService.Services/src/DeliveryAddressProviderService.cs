/*
 * Builds and sends the address lookup requests under the addressProvider path: autocomplete,
 * validation and reverse geocoding. Each builder POSTs the caller's request object to its own
 * segment and names the type to read back, and each async method awaits
 * _requestHandler.ExecuteAsync on that descriptor. None of these calls take a cancellation token.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.AddressProvider;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class DeliveryAddressProviderService : TaskApiServiceBase, IDeliveryAddressProviderService
    {
        private const string AddressProvider = "addressProvider";

        /// <summary>
        /// All three routes start from base/addressProvider.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(AddressProvider);

        public DeliveryAddressProviderService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
        }

        /// <summary>
        /// Autocomplete posts to base/addressProvider/autocomplete and reads back an
        /// AddressSuggestionsModel.
        /// </summary>
        public PostRequestInfo<AddressSuggestionsModel> GetAutocompleteAddressRequestInfo(AutocompleteAddressRequest request)
        {
            return new PostRequestInfo<AddressSuggestionsModel>(
                BaseUrl.AppendPathSegment("autocomplete"),
                request);
        }

        public PostRequestInfo<ValidateAddressResponse> GetValidateAddressRequestInfo(ValidateAddressRequest request)
        {
            return new PostRequestInfo<ValidateAddressResponse>(
                BaseUrl.AppendPathSegment("validate"),
                request);
        }

        /// <summary>
        /// Reverse geocoding reads back the same AddressSuggestionsModel type as autocomplete, so
        /// callers can handle both results the same way.
        /// </summary>
        public PostRequestInfo<AddressSuggestionsModel> GetReverseGeocodingRequestInfo(ReverseGeocodingRequest request)
        {
            return new PostRequestInfo<AddressSuggestionsModel>(
                BaseUrl.AppendPathSegment("reverseGeocoding"),
                request);
        }

        public async Task<ServiceResult<AddressSuggestionsModel>> AutocompleteAddressAsync(AutocompleteAddressRequest request)
        {
            return await _requestHandler.ExecuteAsync(GetAutocompleteAddressRequestInfo(request));
        }

        /// <summary>
        /// Validation alone returns a ValidateAddressResponse instead of suggestions.
        /// </summary>
        public async Task<ServiceResult<ValidateAddressResponse>> ValidateAddressAsync(ValidateAddressRequest request)
        {
            return await _requestHandler.ExecuteAsync(GetValidateAddressRequestInfo(request));
        }

        public async Task<ServiceResult<AddressSuggestionsModel>> ReverseGeocodingAsync(ReverseGeocodingRequest request)
        {
            return await _requestHandler.ExecuteAsync(GetReverseGeocodingRequestInfo(request));
        }
    }
}
