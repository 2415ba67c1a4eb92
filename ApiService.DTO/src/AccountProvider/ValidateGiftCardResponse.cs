/*
 * Returns a gift card's balance and its loyalty product program tracking count.
 */
namespace ApiService.DTO.AccountProvider
{
    public class ValidateGiftCardResponse
    {
        public decimal Balance { get; set; }
        public int LoyaltyProductProgramTrackingCount { get; set; }
    }
}
