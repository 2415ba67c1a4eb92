namespace NORRATEC.Interfaces.Models.PlatformPay;

/// <summary>
/// What the device wallet returned for a payment: an Apple Pay or a Google Pay token, or neither
/// when the payment was cancelled.
/// </summary>
public sealed class PlatformPaymentToken
{
    public PlatformPaymentToken()
    {
    }

    public PlatformPaymentToken(NorratecApplePayToken applePayToken)
    {
        ApplePayToken = applePayToken;
    }

    public PlatformPaymentToken(NorratecGooglePayToken googlePayToken)
    {
        GooglePayToken = googlePayToken;
    }

    public NorratecApplePayToken? ApplePayToken { get; }

    public NorratecGooglePayToken? GooglePayToken { get; }
}
