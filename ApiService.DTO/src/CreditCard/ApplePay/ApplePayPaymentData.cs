/*
 * Mirrors Apple Pay payment data as a struct: a data string, a header struct, signature and
 * version.
 */
namespace ApiService.DTO.CreditCard.ApplePay
{
    public struct ApplePayPaymentData
    {
        public string Data { get; set; }
        public ApplePayPaymentHeader Header { get; set; }
        public string Signature { get; set; }
        public string Version { get; set; }
    }
}
