/*
 * Loyalty program categories numbered 1 to 3; 0 has no name.
 */
namespace ApiService.DTO.Enums
{
    public enum LoyaltyProgramType
    {
        HotDrink = 1,
        ColdDrink = 2,
        Bread = 3
    }
}
