using System.Collections.Generic;
using System.Threading.Tasks;
using ApiService.DTO.Enums;
using BusinessLogic.Interfaces.Models;

namespace BusinessLogic.Interfaces.Delivery
{
  /// <summary>
  /// Address lookup through a chosen provider; null results mean no address could be returned.
  /// </summary>
  public interface IAddressProviderBusinessLogic
  {
    /// <summary>
    /// Validates an address
    /// </summary>
    /// <param name="addressId">Id of the address from autocomplete</param>
    /// <param name="addressProviderType">Address Provider Type</param>
    /// <returns>Formatted details of a validated address</returns>
    Task<NorratecAddressModel?> ValidateAddressAsync(string addressId, AddressProviderType addressProviderType);

    /// <summary>
    /// Retrieve suggested addresses that match what you have passed in the query
    /// </summary>
    /// <param name="query">The lookup query e.g. 245 James</param>
    /// <param name="addressProviderType">Address Provider Type</param>
    /// <returns>A list of suggested addresses</returns>
    Task<IEnumerable<NorratecAddressModel>?> GetAutocompleteAddressesAsync(string query, AddressProviderType addressProviderType);

    /// <summary>
    /// Retrieve suggested addresses based on lat and lng
    /// </summary>
    /// <param name="latitude">The latitude</param>
    /// <param name="longitude">The longitude</param>
    /// <param name="addressProviderType">Address Provider Type</param>
    Task<IEnumerable<NorratecAddressModel>?> ReverseGeocodingAsync(double latitude, double longitude, AddressProviderType addressProviderType);
  }
}
