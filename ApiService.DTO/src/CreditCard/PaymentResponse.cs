/*
 * Returns the Guid identifying a payment transaction.
 */
using System;

namespace ApiService.DTO.CreditCard
{
    public class PaymentResponse
    {
        public Guid TransactionId { get; set; }
    }
}
