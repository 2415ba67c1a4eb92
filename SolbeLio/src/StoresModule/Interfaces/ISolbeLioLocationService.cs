using SolbeLio.CoreModule.Models;

namespace SolbeLio.StoresModule.Interfaces;

/// <summary>
/// Provides operations with locations.
/// </summary>
public interface ISolbeLioLocationService
{
    /// <summary>
    /// Observes all locations.
    /// </summary>
    /// <remarks>If <paramref name="forceRefresh"/> = <see langword="true"/> will force all subscribed to get fresh values from web API.</remarks>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="forceRefresh">If <see langword="true"/> will get fresh values from web API.</param>
    /// <returns>Observable chain of collections of <see cref="SolbeLioLocationModel"/>.</returns>
    IObservable<IReadOnlyCollection<SolbeLioLocationModel>> GetLocations(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Load all locations.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="forceRefresh">If <see langword="true"/> will get fresh values from web API.</param>
    /// <returns>Collection of <see cref="SolbeLioLocationModel"/>.</returns>
    Task<IReadOnlyCollection<SolbeLioLocationModel>> GetLocationsAsync(CancellationToken cancellationToken, bool forceRefresh = false);
}
