/*
 * Immutable request for topping up by card, built either from a saved payment account or from a
 * card token with a billing address. Both public constructors funnel into one private constructor.
 */
using NORRATEC.Interfaces.Enums.PlatformPay;
using System;

namespace BusinessLogic.Interfaces.Models
{
    public record NorratecCardChargeTopUpRequestModel
    {
        /// <summary>
        /// Saved-account path: Token and BillingAddress are null and PaymentAccountId carries the
        /// account.
        /// </summary>
        public NorratecCardChargeTopUpRequestModel(decimal amount, NorratecAccountProviderType provider, long paymentAccountId, string securityCode)
            : this(amount, null, provider, null, null, securityCode, paymentAccountId)
        {
        }

        /// <summary>
        /// Token path: PaymentAccountId is null and the caller supplies token and billing address
        /// instead.
        /// </summary>
        public NorratecCardChargeTopUpRequestModel(decimal amount, string token, NorratecAccountProviderType provider, NorratecCardBillingAddress billingAddress, string securityCode)
            : this(amount, token, provider, billingAddress, null, securityCode, null)
        {
        }

        /// <summary>
        /// Nothing is validated here, so a zero or negative amount or a null token passes through;
        /// ExpirationDate is null through both public constructors.
        /// </summary>
        private NorratecCardChargeTopUpRequestModel(decimal amount, string token, NorratecAccountProviderType provider, NorratecCardBillingAddress billingAddress, DateTime? expirationDate, string securityCode, long? paymentAccountId)
        {
            Amount = amount;
            Token = token;
            Provider = provider;
            BillingAddress = billingAddress;
            SecurityCode = securityCode;
            ExpirationDate = expirationDate;
            PaymentAccountId = paymentAccountId;
        }

        public decimal Amount { get; }
        public string Token { get; }
        public NorratecCardBillingAddress BillingAddress { get; }
        public string SecurityCode { get; }
        public DateTime? ExpirationDate { get; }
        public NorratecAccountProviderType Provider { get; }
        public long? PaymentAccountId { get; }
    }
}
