/*
 * Picks the nearest location that offers a given order type, preferring one that can order now,
 * then one that can order ahead, then one with future ordering.
 */
using System.Collections.Generic;
using System.Linq;
using SolbeLio.CoreModule.Models;
using BusinessLogic.Interfaces.FutureOrdering;

namespace SolbeLio.StoresModule.Extensions;

public static class SolbeLioLocationModelsExtensions
{
    public static SolbeLioLocationModel GetClosestAvailableLocation(this IEnumerable<SolbeLioLocationModel> locations, int orderTypeId)
    {
        // An empty sequence gives null.
        if (locations.Any() is false)
        {
            return null;
        }

        // Locations with no distance, or without the requested order type, are dropped before
        // sorting, so they are never chosen.
        var sortedLocations = locations
            .Where(location => location.Distance.HasValue && location.OrderTypes.Any(orderType => orderType.Id == orderTypeId))
            .OrderBy(location => location.Distance)
            .ToList();

        // For a location 1 km away that can only order ahead and one 3 km away that can order now,
        // the 3 km one wins. If no location passes any of the three tests, the result is null.
        return sortedLocations.FirstOrDefault(location => location.CanOrderNow)
               ?? sortedLocations.FirstOrDefault(location => location.CanOrderAhead)
               ?? sortedLocations.FirstOrDefault(location => location.IsFutureOrderingAvailable);
    }
}
