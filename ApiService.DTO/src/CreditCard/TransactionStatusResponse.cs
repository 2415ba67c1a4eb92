/*
 * Reports a transaction's status by Guid; the status starts as Unknown until a caller sets it.
 */
using System;

using ApiService.DTO.Enums;

namespace ApiService.DTO.CreditCard
{
    public class TransactionStatusResponse
    {
        public Guid TransactionId { get; set; }
        public PaymentTransactionStatus Status { get; set; } = PaymentTransactionStatus.Unknown;
    }
}
