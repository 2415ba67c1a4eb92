namespace NORRATEC.Interfaces.Models.PlatformPay;

/// <summary>
/// The fields of a Google Pay token (read from the token's JSON).
/// </summary>
public struct NorratecGooglePayPaymentData
{
    public string ProtocolVersion { get; set; }

    public string Signature { get; set; }

    public NorratecGooglePayIntermediateSigningKey IntermediateSigningKey { get; set; }

    public string SignedMessage { get; set; }
}
