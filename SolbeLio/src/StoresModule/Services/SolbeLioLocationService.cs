/*
 * Exposes store locations by handing each call straight to LocationAssignment, either as an
 * observable or as one awaited collection. The cancellation token and the forceRefresh flag pass
 * through unchanged, so caching and refresh behaviour are decided by LocationAssignment.
 */
using SolbeLio.CoreModule.Models;
using SolbeLio.StoresModule.Assignments;
using SolbeLio.StoresModule.Interfaces;

namespace SolbeLio.StoresModule.Services;

public class SolbeLioLocationService : ISolbeLioLocationService
{
    private readonly LocationAssignment _locationAssignment;
    
    public SolbeLioLocationService(LocationAssignment locationAssignment)
    {
        _locationAssignment = locationAssignment;
    }

    public IObservable<IReadOnlyCollection<SolbeLioLocationModel>> GetLocations(
        CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return _locationAssignment.GetLocations(cancellationToken, forceRefresh);
    }

    public async Task<IReadOnlyCollection<SolbeLioLocationModel>> GetLocationsAsync(
        CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await _locationAssignment.GetLocationsAsync(cancellationToken, forceRefresh);
    }
}
