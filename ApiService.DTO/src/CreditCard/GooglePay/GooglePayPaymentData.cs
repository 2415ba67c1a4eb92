/*
 * Mirrors Google Pay payment data: protocol version, signature, the intermediate signing key and
 * the signed message.
 */
namespace ApiService.DTO.CreditCard.GooglePay
{
    public struct GooglePayPaymentData
    {
        public string ProtocolVersion { get; set; }

        public string Signature { get; set; }

        public ApiService.DTO.CreditCard.GooglePay.GooglePayIntermediateSigningKey IntermediateSigningKey { get; set; }

        public string SignedMessage { get; set; }
    }
}
