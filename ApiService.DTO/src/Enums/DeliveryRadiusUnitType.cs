/*
 * Delivery radius units numbered 1 and 2, so the default value 0 has no name.
 */
namespace ApiService.DTO.Enums
{
    public enum DeliveryRadiusUnitType
    {
        Kilometers = 1,
        Miles = 2
    }
}
