/*
 * Returns the payment transaction status of an account charge; a default instance reads Pending.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.AccountProvider
{
    public struct AccountChargeResponse
    {
        public PaymentTransactionStatus Status { get; set; }
    }
}
