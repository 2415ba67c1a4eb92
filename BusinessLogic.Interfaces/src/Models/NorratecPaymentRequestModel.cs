/*
 * Immutable payment request carrying one of four payment forms: an Apple Pay token, a Google Pay
 * token, a stored payment account with expiry and security code, or a card token with billing
 * address and security code. Each public constructor funnels into the private full constructor and
 * fills the fields its form does not use with null or an empty string.
 */
using System;
using NORRATEC.Interfaces.Models.PlatformPay;

namespace BusinessLogic.Interfaces.Models
{
    public record NorratecPaymentRequestModel
    {
        /// <summary>
        /// Copy constructor used by with-expressions; it copies every property, so a copy keeps all
        /// values not overridden.
        /// </summary>
        protected NorratecPaymentRequestModel(NorratecPaymentRequestModel original)
        {
            Amount = original.Amount;
            Token = original.Token;
            ApplePayToken = original.ApplePayToken;
            GooglePayToken = original.GooglePayToken;
            BillingAddress = original.BillingAddress;
            SecurityCode = original.SecurityCode;
            PaymentAccountId = original.PaymentAccountId;
            ExpirationDate = original.ExpirationDate;
        }

        /// <summary>
        /// Wallet requests set Token and SecurityCode to empty strings, not null, so the extension
        /// mapper still encodes that empty security code.
        /// </summary>
        public NorratecPaymentRequestModel(decimal amount, NorratecApplePayToken? applePayToken)
        : this(amount, string.Empty, applePayToken, null, null, string.Empty, null, null)
        {
        }

        public NorratecPaymentRequestModel(decimal amount, NorratecGooglePayToken? googlePayToken)
        : this(amount, string.Empty, null, googlePayToken, null, string.Empty, null, null)
        {
        }
        /// <summary>
        /// Stored-account form: Token is empty and BillingAddress is null, and expirationDate is
        /// kept as a non-null DateTime?.
        /// </summary>
        public NorratecPaymentRequestModel(decimal amount, long paymentAccountId, DateTime expirationDate, string securityCode)
        : this(amount, string.Empty, null, null, null, securityCode, paymentAccountId, expirationDate)
        {
        }

        /// <summary>
        /// Card-token form: PaymentAccountId stays null, and expirationDate may also be null.
        /// </summary>
        public NorratecPaymentRequestModel(decimal amount, string token, NorratecCardBillingAddress? billingAddress, string securityCode, DateTime? expirationDate)
        : this(amount, token, null, null, billingAddress, securityCode, null, expirationDate)
        {
        }

        private NorratecPaymentRequestModel(decimal amount, string token, NorratecApplePayToken? applePayToken, NorratecGooglePayToken? googlePayToken, NorratecCardBillingAddress? billingAddress, string securityCode, long? paymentAccountId, DateTime? expirationDate)
        {
            Amount = amount;
            Token = token;
            ApplePayToken = applePayToken;
            GooglePayToken = googlePayToken;
            BillingAddress = billingAddress;
            SecurityCode = securityCode;
            PaymentAccountId = paymentAccountId;
            ExpirationDate = expirationDate;
        }

        public decimal Amount { get; }

        public string Token { get; }

        public NorratecApplePayToken? ApplePayToken { get; }

        public NorratecGooglePayToken? GooglePayToken { get; }

        public NorratecCardBillingAddress? BillingAddress { get; }

        public string SecurityCode { get; }

        public long? PaymentAccountId { get; }

        public DateTime? ExpirationDate { get; }
    }
}
