/*
 * Returns a string access token and a Guid refresh token after member login.
 */
using System;

namespace ApiService.DTO.Auth
{
    public class MemberLoginResponse
    {
        public string AccessToken { get; set; }
        public Guid RefreshToken { get; set; }
    }
}
