/*
 * Social media access token plus the app id it belongs to.
 */
namespace ApiService.DTO.Auth
{
    public struct LoginSocialMediaMemberRequest
    {
        public string AccessToken { get; set;}

        public int AppId { get; set;}
    }
}
