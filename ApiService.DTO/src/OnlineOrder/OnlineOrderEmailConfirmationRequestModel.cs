/*
 * Asks for a confirmation email for one order, with an optional loyalty mobile app id.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderEmailConfirmationRequestModel
    {
        public long OnlineOrderId { get; set; }
        public int? LoyaltyMobileAppId { get; set; }
    }
}
