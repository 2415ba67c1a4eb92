/*
 * Pairs Apple Pay payment data with a transaction identifier in an immutable struct; both are set
 * only by the constructor, and a default instance leaves the identifier null.
 */
namespace ApiService.DTO.CreditCard.ApplePay
{
    public struct ApplePayToken
    {
        public ApiService.DTO.CreditCard.ApplePay.ApplePayPaymentData PaymentData { get; }

        public string TransactionIdentifier { get; }

        public ApplePayToken(ApiService.DTO.CreditCard.ApplePay.ApplePayPaymentData paymentData, string transactionIdentifier)
        {
            PaymentData = paymentData;
            TransactionIdentifier = transactionIdentifier;
        }
    }
}
