/*
 * Selector states, numbered from zero; NoLocations is the default value.
 */
namespace SolbeLio.OrderingModule.Enums
{
    public enum OrderTypeSelectorState
    {
        NoLocations,
        OnlyFutureOrdering,
        LocationsAvailable
    }
}
