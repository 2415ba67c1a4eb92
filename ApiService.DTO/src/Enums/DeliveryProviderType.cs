/*
 * Delivery provider choice; None is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum DeliveryProviderType
    {
        None,
        Uber,
        DoorDash,
    }
}
