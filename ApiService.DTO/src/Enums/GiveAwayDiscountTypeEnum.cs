/*
 * Giveaway discount as a set price (0) or a percentage (1).
 */
namespace ApiService.DTO.Enums
{
    public enum GiveAwayDiscountTypeEnum
    {
        SetPrice,
        PercentageDiscount
    }
}
