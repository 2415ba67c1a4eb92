/*
 * How a price changes; None is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum PriceChangeMode
    {
        None,
        Amount,
        Percentage,
        SetPrice
    }
}
