/*
 * Immutable value wrapping one SolbeLioLocationModel, set once in the constructor and exposed
 * read-only as Location.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.StoresModule.NavigationModels;

public readonly struct StoreDetailsNavigationModel
{
    public SolbeLioLocationModel Location { get; }

    public StoreDetailsNavigationModel(SolbeLioLocationModel location)
    {
        Location = location;
    }
}
