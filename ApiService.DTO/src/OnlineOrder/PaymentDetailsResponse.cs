/*
 * Pairs an external transaction identifier with the payment provider that goes with it.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public class PaymentDetailsResponse
    {
        public string ExternalTransactionId { get; set; }
        public PaymentProvider PaymentProvider { get; set; }
    }
}
