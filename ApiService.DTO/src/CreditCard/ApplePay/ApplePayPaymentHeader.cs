/*
 * Holds the Apple Pay header fields: application data, ephemeral public key, public key hash and
 * transaction id.
 */
namespace ApiService.DTO.CreditCard.ApplePay
{
    public struct ApplePayPaymentHeader
    {
        public string ApplicationData { get; set; }
        public string EphemeralPublicKey { get; set; }
        public string PublicKeyHash { get; set; }
        public string TransactionId { get; set; }
    }
}
