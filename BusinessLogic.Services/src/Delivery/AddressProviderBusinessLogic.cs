/*
 * Wraps the delivery address provider service with three lookups: autocomplete by text, reverse
 * geocoding by coordinates, and validation of a single address id. Each public method runs its
 * private counterpart through SecureRunAsync from BaseService, together with a second value shaped
 * like a failed result. Each private method builds a request carrying the chosen
 * AddressProviderType, awaits the service, and maps the response into NorratecAddressModel
 * instances. Unsuccessful results become an empty read-only list or null, so callers of these
 * methods receive no error details.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiService.Core.Abstractions;
using ApiService.DTO.AddressProvider;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using BusinessLogic.Interfaces.Delivery;
using BusinessLogic.Interfaces.Models;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace BusinessLogic.Services.Delivery
{
    public class AddressProviderBusinessLogic : BaseService, IAddressProviderBusinessLogic
	{
	    private readonly IDeliveryAddressProviderService _addressProviderService;

		public AddressProviderBusinessLogic(
			IMitarelLogger logger,
			IMitarelInternetConnectionHelper internetConnectionHelper,
			ApiService.Core.Interfaces.IRequestHandler requestHandler, 
			IDeliveryAddressProviderService addressProviderService)
			: base(logger, internetConnectionHelper, requestHandler)
		{
			_addressProviderService = addressProviderService;
		}

		public async Task<IEnumerable<NorratecAddressModel>> GetAutocompleteAddressesAsync(string query, AddressProviderType addressProviderType)
        {
            // The empty read-only list given as the second argument matches what
            // InternalAutocompleteAddressesAsync itself returns for a failed or empty call.
            return await SecureRunAsync(() =>
                    InternalAutocompleteAddressesAsync(query, addressProviderType),
                (new List<NorratecAddressModel>()).AsReadOnly());
        }

        public async Task<IEnumerable<NorratecAddressModel>> ReverseGeocodingAsync(double latitude, double longitude, AddressProviderType addressProviderType)
        {
            return await SecureRunAsync(() => 
                    InternalReverseGeocodingAsync(latitude, longitude, addressProviderType), 
                (new List<NorratecAddressModel>()).AsReadOnly()); 
        }

        public async Task<NorratecAddressModel> ValidateAddressAsync(string addressId, AddressProviderType addressProviderType)
        {
            // Null here lines up with the null that InternalValidateAddressAsync returns for an
            // unsuccessful result.
            return await SecureRunAsync(() =>
                    InternalValidateAddressAsync(addressId, addressProviderType),
                null);
        }

        /// <summary>
        /// The query text is forwarded unchanged; no trimming, emptiness or length check happens in
        /// this class.
        /// </summary>
        private async Task<IEnumerable<NorratecAddressModel>> InternalAutocompleteAddressesAsync(string query, AddressProviderType addressProviderType)
        {
            var result = await _addressProviderService.AutocompleteAddressAsync(new AutocompleteAddressRequest
            {
                Provider = addressProviderType,
                Query = query
            });

            // Both a success flag and a non-null suggestion list are required. The Select is lazy,
            // so models are created only when the caller enumerates the result, and created again
            // on each further enumeration.
            return result.IsSuccess && result.Response.AddressSuggestions != null
	            ? result.Response.AddressSuggestions.Select(addressSuggestion => new NorratecAddressModel(addressSuggestion))
	            : (new List<NorratecAddressModel>()).AsReadOnly();
        }

        private async Task<IEnumerable<NorratecAddressModel>> InternalReverseGeocodingAsync(double latitude, double longitude, AddressProviderType addressProviderType)
        {
            // Latitude and longitude are sent as given, with no range check in this class.
            var result = await _addressProviderService.ReverseGeocodingAsync(new ReverseGeocodingRequest
            {
                Provider = addressProviderType,
                Geolocation = new GeolocationModel
                {
                    Latitude = latitude,
                    Longitude = longitude
                }
            });

            // Follows the same rule as autocomplete, so a success with a null suggestion list also
            // yields an empty read-only list.
            return result.IsSuccess && result.Response.AddressSuggestions != null
                ? result.Response.AddressSuggestions.Select(addressSuggestion => new NorratecAddressModel(addressSuggestion))
                : (new List<NorratecAddressModel>()).AsReadOnly();
        }

        private async Task<NorratecAddressModel> InternalValidateAddressAsync(string addressId, AddressProviderType addressProviderType)
        {
            // The request carries only the provider and the address id, with no text or
            // coordinates.
            var result = await _addressProviderService.ValidateAddressAsync(new ValidateAddressRequest
            {
                Provider = addressProviderType,
                AddressId = addressId
            });

            // Only IsSuccess is checked here, so a successful result is passed to the
            // NorratecAddressModel constructor as it stands.
            if(!result.IsSuccess)
                return null;

            return new NorratecAddressModel(result.Response);
        }

    }
}
