using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// Current order status plus delivery tracking link.
    /// </summary>
    public class OnlineOrderStatusTrackingResponse
    {
        /// <summary>
        /// Kept for backwards compatibility, DeliveryStatus taken from MD
        /// </summary>
        public DeliveryStatus DeliveryStatus { get; set; }
        /// <summary>
        /// May be null when the order has no external delivery tracking.
        /// </summary>
        public string TrackingUrl { get; set; }
        public OnlineOrderStatus OnlineOrderStatus { get; set; }
    }
}
