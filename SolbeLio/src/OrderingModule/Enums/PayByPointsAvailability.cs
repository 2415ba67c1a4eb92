/*
 * Pay-by-points outcomes, numbered from zero; Unavailable is the default value.
 */
namespace SolbeLio.OrderingModule.Enums
{
    public enum PayByPointsAvailability
    {
        Unavailable,
        SomeItemsUnavailable,
        AvailableWithInsufficientFunds,
        Available,
    }
}
