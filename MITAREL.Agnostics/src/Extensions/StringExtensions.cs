using System.Security.Cryptography;
using System.Text;

namespace MITAREL.Agnostics.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// The MD5 hash of the text's UTF-8 bytes, as lowercase hex.
    /// </summary>
    public static string ComputeMd5Hash(this string text)
        => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));

    /// <summary>
    /// The address the text holds, or null when the text is no address of that kind.
    /// </summary>
    public static Uri? ToUri(this string text, UriKind uriKind = UriKind.Absolute)
        => Uri.TryCreate(text, uriKind, out var uri) ? uri : null;
}
