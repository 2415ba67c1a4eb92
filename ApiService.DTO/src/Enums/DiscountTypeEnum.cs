/*
 * Discount kinds; None is -1, so a default value reads as Amount (0).
 */
namespace ApiService.DTO.Enums
{
    public enum DiscountTypeEnum
    {
        DiscountDollars = -2,
        None = -1,
        Amount = 0,
        Percentage = 1,
        PriceOverride = 2,
        OpenItem = 3,
        FreeValue = 4
    }
}
