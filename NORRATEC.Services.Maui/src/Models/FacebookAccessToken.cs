/*
 * Immutable pair of a Facebook access token string and whether it has expired.
 */
namespace NORRATEC.Services.Maui.Models;

internal struct FacebookAccessToken
{
    public FacebookAccessToken(string token, bool isExpired)
    {
        Token = token;
        IsExpired = isExpired;
    }

    public string Token { get; }
    public bool IsExpired { get; }
}
