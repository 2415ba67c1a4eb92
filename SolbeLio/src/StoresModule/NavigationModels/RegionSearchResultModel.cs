/*
 * Immutable value wrapping one RegionSearchModel, set once in the constructor and exposed
 * read-only as SearchRegion.
 */
using SolbeLio.StoresModule.Models;

namespace SolbeLio.StoresModule.NavigationModels;

public readonly struct RegionSearchResultModel
{
    public RegionSearchModel SearchRegion { get; }

    public RegionSearchResultModel(RegionSearchModel searchRegion)
    {
        SearchRegion = searchRegion;
    }
}
