/*
 * Describes a stored card by id, card type and payment provider; the expiry and display name are
 * nullable and may be absent.
 */
using System;

using ApiService.DTO.Enums;

namespace ApiService.DTO.CreditCard
{
    public class CreditCardBusinessModel
    {
        public long Id { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string? DisplayName { get; set; }
        public CreditCardType CardType { get; set; }
        public PaymentProvider PaymentProvider { get; set; }
    }
}
