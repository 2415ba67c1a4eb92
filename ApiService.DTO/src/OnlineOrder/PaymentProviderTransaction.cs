/*
 * Status record of one payment provider transaction: amount, optional card type, status,
 * user-facing error and creation time.
 */
using ApiService.DTO.Enums;
using System;

namespace ApiService.DTO.OnlineOrder
{
    public class PaymentProviderTransaction
    {
        public Guid TransactionId { get; set; }
        public CreditCardType? CardType { get; set; }
        public OrderTransactionStatus TransactionStatus { get; set; }
        public decimal Amount { get; set; }
        public string UserFriendlyErrorMessage { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Nullable here, unlike in PaymentDetailsResponse, so a transaction can be recorded
        /// without a provider.
        /// </summary>
        public PaymentProvider? PaymentProvider { get; set; }
        public string PaymentProviderTransactionId { get; set; }
    }
}
