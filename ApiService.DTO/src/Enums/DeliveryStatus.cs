/*
 * Delivery states numbered 0 (Pending) to 6 (DeliveryReturned) in declaration order.
 */
namespace ApiService.DTO.Enums
{
    public enum DeliveryStatus
    {
        Pending,
        WaitingForPickup,
        DeliveryInProgress,
        DeliveryAboutToComplete,
        DeliveryCompleted,
        DeliveryCanceled,
        DeliveryReturned
    }
}
