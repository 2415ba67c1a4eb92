/*
 * Values start at one, so a default of zero matches no member.
 */
namespace SolbeLio.OrderingModule.Enums
{
    public enum PickUpTimeType
    {
        OrderForNow = 1,
        OrderForLater = 2
    }
}
