/*
 * User that signs in with a social media access token and an app id instead of a login and
 * password; its user type is always SocialMediaMember.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;

namespace ApiService.Core.Authentication.Users
{
    public sealed class SocialMediaMember : IUser
    {
        public string SocialMediaAccessToken { get; }
        public int SocialMediaAppId { get; }
        public UserType Type { get; } = UserType.SocialMediaMember;

        public SocialMediaMember(string socialMediaAccessToken, int socialMediaAppId)
        {
            SocialMediaAccessToken = socialMediaAccessToken;
            SocialMediaAppId = socialMediaAppId;
        }
    }
}
