using NORRATEC.Interfaces.Models;
using SolbeLio.StoresModule.Models;

namespace SolbeLio.StoresModule.Interfaces;

/// <summary>
/// Service for geo-location functionality.
/// </summary>
public interface ISolbeLioGeolocationService
{
    /// <summary>
    /// Autocomplete address based on query.
    /// </summary>
    /// <param name="query">Address to search for.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    Task<IEnumerable<RegionSearchModel>> AutocompleteAddressAsync(string query, CancellationToken cancellationToken);

    /// <summary>
    /// Get location details by provided coordinates.
    /// </summary>
    /// <param name="region">Location region from search.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    Task<RegionSearchModel?> GetLocationDetailsAsync(RegionSearchModel region, CancellationToken cancellationToken);

    /// <summary>
    /// Reverse geo-coding for <see cref="NorratecPosition"/>.
    /// </summary>
    /// <param name="request">Location request.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    Task<RegionSearchModel?> ReverseGeocodingAsync(NorratecPosition request, CancellationToken cancellationToken);
}
