/*
 * Order type categories from Generic (0) to OrderAndCollect (5).
 */
namespace ApiService.DTO.Enums
{
    public enum OrderTypeCategory
    {
        Generic,
        Pickup,
        Delivery,
        DineIn,
        FutureOrdering,
        OrderAndCollect
    }
}
