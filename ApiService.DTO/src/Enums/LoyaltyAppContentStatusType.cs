/*
 * Loyalty app content states with explicit values 0 to 3.
 */
namespace ApiService.DTO.Enums
{
    public enum LoyaltyAppContentStatusType 
    {
        WorkingCopy = 0,
        Active = 1,
        Inactive = 2,
        Deleted = 3
    }
}
