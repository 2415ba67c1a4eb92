/*
 * Logs in members, either with credentials or through social media, and clerks through the auth
 * service, and stores the logged-in user and tokens through the auth manager. Each public method
 * returns the service result unchanged. Saving happens only when there is no exception, the
 * response code is Created and a response body is present. The private overloads take the access
 * and refresh tokens from the server response and build the user object from the original request.
 * The user is saved before the public method's task completes.
 */
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.Auth;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Users;
using AuthData = ApiService.Core.Authentication.AuthData;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;

namespace BusinessLogic.Services
{
    public class AuthBusinessLogic : IAuthBusinessLogic
    {
        private readonly IAuthService _authService;
        private readonly IAuthManager _authManager;

        public AuthBusinessLogic(IAuthService authService, IAuthManager authManager)
        {
            _authService = authService;
            _authManager = authManager;
        }

        public async Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(MemberLoginRequest memberLoginRequest)
        {
            var result = await _authService.LoginMemberAsync(memberLoginRequest);
            // Only a Created response with a body counts as a login; an exception, any other
            // status (even OK) or a null body skips saving and passes the result straight back.
            if (result.Exception != null || result.ResponseCode != ApiService.Common.Enums.HttpResponseStatusCode.Created || result.Response == null)
            {
                return result;
            }

            // The save is awaited before returning, so once the caller's await finishes, the auth
            // manager already holds this user.
            await LoginUserAsync(result.Response, memberLoginRequest);
            return result;
        }

        public async Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest)
        {
            var result = await _authService.LoginMemberAsync(socialMediaMemberLoginRequest);
            // The social media login uses the same success rule as the credential login above.
            if (result.Exception != null || result.ResponseCode != ApiService.Common.Enums.HttpResponseStatusCode.Created || result.Response == null)
            {
                return result;
            }

            await LoginUserAsync(result.Response, socialMediaMemberLoginRequest);
            return result;
        }

        public async Task<ServiceResult<ClerkLoginResponse>> LoginClerkAsync(LoginClerkRequest loginClerkRequest)
        {
            var result = await _authService.LoginClerkAsync(loginClerkRequest);
            // The clerk login also requires Created plus a non-null body before anything is
            // stored.
            if (result.Exception != null || result.ResponseCode != ApiService.Common.Enums.HttpResponseStatusCode.Created || result.Response == null)
            {
                return result;
            }

            await LoginUserAsync(result.Response, loginClerkRequest);
            return result;
        }

        private async Task LoginUserAsync(MemberLoginResponse result, MemberLoginRequest memberLoginRequest)
        {
            // The tokens come from the server's response, not from the request.
            var tokenData = new AuthData(result.AccessToken, result.RefreshToken);
            // The member is built from the request as entered, so the stored user keeps the login,
            // password, login type and phone country id that the caller supplied.
            var user = new TaskMember(memberLoginRequest.Login, memberLoginRequest.Password,
                memberLoginRequest.LoginType, memberLoginRequest.MobilePhoneCountryId);
            await _authManager.SaveLoggedUserAsync(user, tokenData);
        }

        private async Task LoginUserAsync(MemberLoginResponse result, LoginSocialMediaMemberRequest socialMediaMemberLoginRequest)
        {
            var tokenData = new AuthData(result.AccessToken, result.RefreshToken);
            // This social media user keeps the request's access token and app id, which are
            // separate from the server-issued access token held in tokenData.
            var user = new SocialMediaMember(socialMediaMemberLoginRequest.AccessToken, socialMediaMemberLoginRequest.AppId);
            await _authManager.SaveLoggedUserAsync(user, tokenData);
        }

        private async Task LoginUserAsync(ClerkLoginResponse clerkLoginResponse, LoginClerkRequest loginClerkRequest)
        {
            var tokenData = new AuthData(clerkLoginResponse.AccessToken, clerkLoginResponse.RefreshToken);
            // Unlike the member, the clerk is stored with login, password and login type only, and
            // no phone country id.
            var user = new TaskClerk(loginClerkRequest.Login, loginClerkRequest.Password, loginClerkRequest.LoginType);
            await _authManager.SaveLoggedUserAsync(user, tokenData);
        }
    }
}
