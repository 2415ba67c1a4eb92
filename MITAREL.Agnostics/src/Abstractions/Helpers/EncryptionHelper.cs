using System.Text;

namespace MITAREL.Agnostics.Abstractions.Helpers;

public static class EncryptionHelper
{
    /// <summary>
    /// Encodes the text (UTF-8) as Base64 for the fields the API takes encoded.
    /// </summary>
    public static string Encode(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
}
