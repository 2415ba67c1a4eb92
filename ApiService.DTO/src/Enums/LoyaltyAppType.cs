/*
 * Loyalty app platform: Mobile (0) or Web (1).
 */
namespace ApiService.DTO.Enums
{
    public enum LoyaltyAppType 
    {
        Mobile = 0,
        Web = 1
    }
}
