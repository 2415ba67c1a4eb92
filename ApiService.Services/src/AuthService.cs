/*
 * Builds request descriptors for the authentication endpoints and sends them through the shared
 * request handler. Each Get...RequestInfo method pairs a URL built from the overridden BaseUrl
 * with an optional request body and the expected response type. Each async method awaits
 * _requestHandler.ExecuteAsync on the descriptor from its matching builder and returns the
 * ServiceResult unchanged. Because the builders are public, a caller can take a descriptor without
 * executing it. Only the release info call forwards a cancellation token; the others use the
 * handler's single-argument overload.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;
using ApiService.DTO.Auth;
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.Member;
using ApiService.DTO.CreditCard;

namespace ApiService.Services
{
    public class AuthService : TaskApiServiceBase, IAuthService
    {
        /// <summary>
        /// Path segments reused across endpoints: Member and Clerk choose the account kind, and
        /// Login and ValidateLogin choose the action, so member and clerk routes differ only in
        /// their first segment.
        /// </summary>
        private const string Auth = "auth";
        private const string Clerk = "clerk";
        private const string Member = "member";
        private const string Login = "login";
        private const string TemporaryCode = "temporaryCode";
        private const string ValidateLogin = "validateLogin";

        /// <summary>
        /// Adds auth after the inherited base URL, so every route in this class sits under it; for
        /// example, member login resolves to base/auth/member/login.
        /// </summary>
        protected override Url BaseUrl =>
            base.BaseUrl.AppendPathSegment(Auth);

        public AuthService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
        }

        /// <summary>
        /// This overload and the next are picked at compile time by argument type; both expect a
        /// MemberLoginResponse, and only the final path segment differs (login versus
        /// socialMediaLogin).
        /// </summary>
        public PostRequestInfo<MemberLoginResponse> GetLoginMemberRequestInfo(MemberLoginRequest memberLoginRequest)
        {
            return new PostRequestInfo<MemberLoginResponse>(BaseUrl.AppendPathSegments(Member, Login), memberLoginRequest);
        }

        public PostRequestInfo<MemberLoginResponse> GetLoginMemberRequestInfo(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest)
        {
            return new PostRequestInfo<MemberLoginResponse>(BaseUrl.AppendPathSegments(Member, "socialMediaLogin"), socialMediaMemberLoginRequest);
        }

        /// <summary>
        /// Creating and validating a temporary code share the URL base/auth/temporaryCode; only the
        /// HTTP verb tells them apart, POST here and PUT in the next builder.
        /// </summary>
        public PostRequestInfo<bool> GetCreateTemporaryCodeRequestInfo(PhoneTemporaryCodeRequest phoneTemporaryCodeRequest)
        {
            return new PostRequestInfo<bool>(BaseUrl.AppendPathSegment(TemporaryCode), phoneTemporaryCodeRequest);
        }

        public PutRequestInfo<bool> GetValidateTemporaryCodeRequestInfo(PhoneTemporaryCodeValidationRequest phoneTemporaryCodeValidationRequest)
        {
            return new PutRequestInfo<bool>(BaseUrl.AppendPathSegment(TemporaryCode), phoneTemporaryCodeValidationRequest);
        }

        public PostRequestInfo<ClerkLoginResponse> GetLoginClerkRequestInfo(LoginClerkRequest loginClerkRequest)
        {
            return new PostRequestInfo<ClerkLoginResponse>(BaseUrl.AppendPathSegments(Clerk, Login), loginClerkRequest);
        }

        /// <summary>
        /// The refresh token goes in the path rather than a body, so this POST carries no payload,
        /// for example base/auth/refreshToken/ followed by the Guid's text form. The reply has the
        /// same MemberLoginResponse type as a member login.
        /// </summary>
        public PostRequestInfo<MemberLoginResponse> GetRefreshTokenRequestInfo(Guid refreshToken)
        {
            return new PostRequestInfo<MemberLoginResponse>(BaseUrl.AppendPathSegments("refreshToken", refreshToken));
        }

        public PostRequestInfo<MemberLoginResponse> GetSignWithAppleRequestInfo(SignWithAppleRequest signWithAppleRequest)
        {
            return new PostRequestInfo<MemberLoginResponse>(BaseUrl.AppendPathSegments(Member, "apple"), signWithAppleRequest);
        }

        /// <summary>
        /// The member and clerk validation routes are built alike, member/validateLogin and
        /// clerk/validateLogin, but each has its own request and result types.
        /// </summary>
        public PostRequestInfo<ValidateMemberResult> GetValidateMemberLoginRequestInfo(ValidateLoginRequest validateLoginRequest)
        {
            return new PostRequestInfo<ValidateMemberResult>(BaseUrl.AppendPathSegments(Member, ValidateLogin), validateLoginRequest);
        }

        public PostRequestInfo<ValidateClerkResult> GetValidateClerkLoginRequestInfo(ValidateClerkLoginRequest validateClerkLoginRequest)
        {
            return new PostRequestInfo<ValidateClerkResult>(BaseUrl.AppendPathSegments(Clerk, ValidateLogin), validateClerkLoginRequest);
        }

        /// <summary>
        /// Plain GET with no body or query, resolving to base/auth/releaseInfo.
        /// </summary>
        public GetRequestInfo<ReleaseInfo> GetReleaseInfoRequestInfo()
        {
            return new GetRequestInfo<ReleaseInfo>(BaseUrl.AppendPathSegment("releaseInfo"));
        }

        /// <summary>
        /// Like every async method here, this builds a fresh descriptor on each call and lets the
        /// request handler perform the HTTP exchange and wrap the outcome in a ServiceResult.
        /// </summary>
        public async Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(MemberLoginRequest memberLoginRequest)
        {
            return await _requestHandler.ExecuteAsync(GetLoginMemberRequestInfo(memberLoginRequest));
        }
        
        public async Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest)
        {
            return await _requestHandler.ExecuteAsync(GetLoginMemberRequestInfo(socialMediaMemberLoginRequest));
        }

        public async Task<ServiceResult<bool>> CreateTemporaryCodeAsync(PhoneTemporaryCodeRequest phoneTemporaryCodeRequest)
        {
            return await _requestHandler.ExecuteAsync(GetCreateTemporaryCodeRequestInfo(phoneTemporaryCodeRequest));
        }

        public async Task<ServiceResult<bool>> ValidateTemporaryCodeAsync(PhoneTemporaryCodeValidationRequest phoneTemporaryCodeValidationRequest)
        {
            return await _requestHandler.ExecuteAsync(GetValidateTemporaryCodeRequestInfo(phoneTemporaryCodeValidationRequest));
        }

        public async Task<ServiceResult<ClerkLoginResponse>> LoginClerkAsync(LoginClerkRequest loginClerkRequest)
        {
            return await _requestHandler.ExecuteAsync(GetLoginClerkRequestInfo(loginClerkRequest));
        }

        public async Task<ServiceResult<MemberLoginResponse>> RefreshTokenAsync(Guid refreshToken)
        {
            return await _requestHandler.ExecuteAsync(GetRefreshTokenRequestInfo(refreshToken));
        }

        public async Task<ServiceResult<MemberLoginResponse>> SignWithAppleAsync(SignWithAppleRequest request)
        {
            return await _requestHandler.ExecuteAsync(GetSignWithAppleRequestInfo(request));
        }

        public async Task<ServiceResult<ValidateMemberResult>> ValidateMemberLoginAsync(ValidateLoginRequest validateLoginRequest)
        {
            return await _requestHandler.ExecuteAsync(GetValidateMemberLoginRequestInfo(validateLoginRequest));
        }

        public async Task<ServiceResult<ValidateClerkResult>> ValidateClerkLoginAsync(ValidateClerkLoginRequest validateClerkLoginRequest)
        {
            return await _requestHandler.ExecuteAsync(GetValidateClerkLoginRequestInfo(validateClerkLoginRequest));
        }

        /// <summary>
        /// The caller's token goes to the handler, so this lookup can be cancelled, unlike the
        /// login calls above.
        /// </summary>
        public async Task<ServiceResult<ReleaseInfo>> GetReleaseInfoAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetReleaseInfoRequestInfo(), cancellationToken);
        }
    }
}
