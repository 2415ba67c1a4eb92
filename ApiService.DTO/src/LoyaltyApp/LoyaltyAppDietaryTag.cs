/*
 * One dietary tag made of an id, a name and short icon text.
 */
namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppDietaryTag
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string CustomerFriendlyIconText { get; set; }
    }
}
