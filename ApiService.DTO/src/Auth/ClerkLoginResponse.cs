/*
 * Returns the result of a clerk login: a string access token and a Guid refresh token.
 */
using System;

namespace ApiService.DTO.Auth
{
    public class ClerkLoginResponse
    {
        public string AccessToken { get; set; }
        public Guid RefreshToken { get; set; }
    }
}
