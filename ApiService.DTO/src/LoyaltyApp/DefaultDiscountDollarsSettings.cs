/*
 * Pairs a points threshold with the dollar amount it earns, both held as decimals.
 */
namespace ApiService.DTO.LoyaltyApp
{
    public class DefaultDiscountDollarsSettings
    {
        public decimal RequiredPoints { get; set; }
        public decimal DollarsToBeEarned { get; set; }
    }
}
