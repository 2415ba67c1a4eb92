using System;

using ApiService.DTO.CreditCard.ApplePay;
using ApiService.DTO.CreditCard.GooglePay;
using ApiService.DTO.Enums;

namespace ApiService.DTO.CreditCard
{
    /// <summary>
    /// One request shape for several payment paths: saved account id, token, Apple Pay token,
    /// Google Pay token or encrypted card data. Every member except Amount and
    /// SetOrderAsValidatedOnSuccess is nullable.
    /// </summary>
    public class ExecutePaymentModel
    {
        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public long? PaymentAccountId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [set order as validated on success].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [set order as validated on success]; otherwise, <c>false</c>.
        /// </value>
        public bool SetOrderAsValidatedOnSuccess { get; set; }

        /// <summary>
        /// Gets or sets the payment provider.
        /// </summary>
        /// <value>
        /// The payment provider.
        /// </value>
        public PaymentProvider? PaymentProvider { get; set; }

        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>
        /// The token.
        /// </value>
        public string? Token { get; set; }

        /// <summary>
        /// Gets or sets the expiration date.
        /// </summary>
        /// <value>
        /// The expiration date.
        /// </value>
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// ApplePayToken and GooglePayToken are structs, so only the nullable form lets an absent
        /// token be told apart from a default one.
        /// </summary>
        public ApplePayToken? ApplePayToken { get; set; }
        public GooglePayToken? GooglePayToken { get; set; }
        public string? PaymentProviderTransactionId { get; set; }
        public CardBillingAddress? BillingAddress { get; set; }
        /// <summary>
        /// EncryptedCardData is a struct too; null means no card data was given.
        /// </summary>
        public EncryptedCardData? CardData { get; set; }
        /// <summary>
        /// Nullable here, unlike CardType on the create command.
        /// </summary>
        public CreditCardType? CreditCardType { get; set; }
    }
}
