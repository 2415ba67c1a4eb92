/*
 * One selectable contact reason text, tied to a loyalty app through LoyaltyAppId.
 */
namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppContactFormReasonModel
    {
        public int Id { get; set; }
        public int LoyaltyAppId { get; set; }
        public string Reason { get; set; }
    }
}
