/*
 * Carries card number, expiry month and year, and security code as encrypted strings, plus a
 * save-for-future flag.
 */
namespace ApiService.DTO.CreditCard
{
    public struct EncryptedCardData
    {
        public string EncryptedCardNumber { get; set; }
        public string EncryptedExpiryMonth { get; set; }
        public string EncryptedExpiryYear { get; set; }
        public string EncryptedSecurityCode { get; set; }
        public bool SaveForFuture { get; set; }
    }
}
