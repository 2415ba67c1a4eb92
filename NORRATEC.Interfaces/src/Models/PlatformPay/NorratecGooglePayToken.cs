namespace NORRATEC.Interfaces.Models.PlatformPay;

/// <summary>
/// A Google Pay payment token: the tokenization data exactly as the wallet returned it (JSON text).
/// </summary>
public readonly struct NorratecGooglePayToken
{
    public NorratecGooglePayToken(string token)
    {
        Token = token;
    }

    public string Token { get; }
}
