/*
 * Keeps Google Pay payment data together with the raw token text, both fixed at construction in an
 * immutable struct.
 */
namespace ApiService.DTO.CreditCard.GooglePay
{
    public struct GooglePayToken
    {
        public string RawData { get; }

        public ApiService.DTO.CreditCard.GooglePay.GooglePayPaymentData PaymentData { get; }

        public GooglePayToken(ApiService.DTO.CreditCard.GooglePay.GooglePayPaymentData paymentData, string rawData)
        {
            PaymentData = paymentData;
            RawData = rawData;
        }
    }
}
