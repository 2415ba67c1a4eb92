/*
 * Carries what is needed to store a payment account: token, expiry, card type, payment provider, a
 * nice name and an optional billing address.
 */
using System;

using ApiService.DTO.Enums;

namespace ApiService.DTO.CreditCard
{
    public struct CreatePaymentAccountCommand
    {
        public string Token { get; set; }
        public DateTime ExpirationDate { get; set; }
        public CreditCardType CardType { get; set; }
        public PaymentProvider PaymentProvider { get; set; }
        public string NiceName { get; set; }
        public CardBillingAddress? BillingAddress { get; set; }
    }
}
