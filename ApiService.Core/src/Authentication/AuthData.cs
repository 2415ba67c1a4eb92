/*
 * Immutable pair of an access token string and a Guid refresh token, set only through the
 * constructor.
 */
using System;

namespace ApiService.Core.Authentication
{
    public struct AuthData
    {
        public string AccessToken { get; }
        public Guid RefreshToken { get; }
        
        public AuthData(string accessToken, Guid refreshToken)
        {
            AccessToken = accessToken;
            RefreshToken = refreshToken;
        }
    }
}
