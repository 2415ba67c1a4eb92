/*
 * Picks the most (0) or least (1) expensive item for a special price.
 */
namespace ApiService.DTO.Enums
{
    public enum SpecialPriceSelectionRule
    {
        MostExpensive,
        LeastExpensive
    }
}
