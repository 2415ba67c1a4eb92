namespace NORRATEC.Interfaces.Models.PlatformPay;

/// <summary>
/// The encrypted payment data of an Apple Pay token with its header and signature.
/// </summary>
public struct NorratecApplePayPaymentData
{
    public string Data { get; set; }
    public NorratecApplePayPaymentHeader Header { get; set; }
    public string Signature { get; set; }
    public string Version { get; set; }
}
