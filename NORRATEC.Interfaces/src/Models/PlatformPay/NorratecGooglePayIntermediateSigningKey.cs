using System.Collections.Generic;

namespace NORRATEC.Interfaces.Models.PlatformPay;

/// <summary>
/// The intermediate signing key of a Google Pay token (read from the token's JSON).
/// </summary>
public struct NorratecGooglePayIntermediateSigningKey
{
    public string SignedKey { get; set; }

    public IEnumerable<string> Signatures { get; set; }
}
