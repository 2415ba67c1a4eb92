namespace NORRATEC.Interfaces.Models.PlatformPay;

/// <summary>
/// The header of an Apple Pay payment data block, as the wallet gives it.
/// </summary>
public struct NorratecApplePayPaymentHeader
{
    public string ApplicationData { get; set; }
    public string EphemeralPublicKey { get; set; }
    public string PublicKeyHash { get; set; }
    public string TransactionId { get; set; }
}
