/*
 * Online order states; PendingFinalize is 7, numerically above Finalized (5) and Canceled (6).
 */
namespace ApiService.DTO.Enums
{
    public enum OnlineOrderStatus
    {
        Created,
        Validated,
        SentToKitchen,
        SentToSite,
        ReceivedAtSite,
        Finalized,
        Canceled,
        PendingFinalize
    }
}
