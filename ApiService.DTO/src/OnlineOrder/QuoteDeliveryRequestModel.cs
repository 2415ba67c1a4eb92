/*
 * Asks the chosen delivery provider for a delivery quote for the given order.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public class QuoteDeliveryRequestModel
    {
        public DeliveryProviderType DeliveryProvider { get; set; }
        public OnlineOrderBusinessModel Order { get; set; }
    }
}
