/*
 * Declares member and clerk sign-in operations, each as a request-info builder plus an async call
 * returning a ServiceResult of the same response type. Member password login, social-media login,
 * Apple sign-in and token refresh all yield MemberLoginResponse, while clerks get
 * ClerkLoginResponse. Phone temporary codes are created by POST and validated by PUT, and both
 * report a bool. Only the release-info read takes a CancellationToken.
 */
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Auth;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface IAuthService
    {
        PostRequestInfo<MemberLoginResponse> GetLoginMemberRequestInfo(MemberLoginRequest memberLoginRequest);
        /// <summary>
        /// The overload is chosen by argument type at compile time, and both overloads produce the
        /// same MemberLoginResponse as the password login.
        /// </summary>
        PostRequestInfo<MemberLoginResponse> GetLoginMemberRequestInfo(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest);
        PostRequestInfo<bool> GetCreateTemporaryCodeRequestInfo(PhoneTemporaryCodeRequest phoneTemporaryCodeRequest);
        PutRequestInfo<bool> GetValidateTemporaryCodeRequestInfo(PhoneTemporaryCodeValidationRequest phoneTemporaryCodeValidationRequest);
        PostRequestInfo<ClerkLoginResponse> GetLoginClerkRequestInfo(LoginClerkRequest loginClerkRequest);
        /// <summary>
        /// A refresh is keyed by a Guid token rather than a request object, yet it answers with the
        /// same login response.
        /// </summary>
        PostRequestInfo<MemberLoginResponse> GetRefreshTokenRequestInfo(Guid refreshToken);
        PostRequestInfo<MemberLoginResponse> GetSignWithAppleRequestInfo(SignWithAppleRequest signWithAppleRequest);
        /// <summary>
        /// DTO.Member resolves to ApiService.DTO.Member through the enclosing namespace, since no
        /// using imports it.
        /// </summary>
        PostRequestInfo<ValidateMemberResult> GetValidateMemberLoginRequestInfo(DTO.Member.ValidateLoginRequest validateLoginRequest);
        PostRequestInfo<ValidateClerkResult> GetValidateClerkLoginRequestInfo(ValidateClerkLoginRequest validateClerkLoginRequest);
        GetRequestInfo<ReleaseInfo> GetReleaseInfoRequestInfo();

        Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(MemberLoginRequest memberLoginRequest);
        Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest);       
        Task<ServiceResult<bool>> CreateTemporaryCodeAsync(PhoneTemporaryCodeRequest phoneTemporaryCodeRequest);
        Task<ServiceResult<bool>> ValidateTemporaryCodeAsync(PhoneTemporaryCodeValidationRequest phoneTemporaryCodeValidationRequest);
        Task<ServiceResult<ClerkLoginResponse>> LoginClerkAsync(LoginClerkRequest loginClerkRequest);
        Task<ServiceResult<MemberLoginResponse>> RefreshTokenAsync(Guid refreshToken);
        Task<ServiceResult<MemberLoginResponse>> SignWithAppleAsync(SignWithAppleRequest request);
        Task<ServiceResult<ValidateMemberResult>> ValidateMemberLoginAsync(DTO.Member.ValidateLoginRequest validateLoginRequest);
        Task<ServiceResult<ValidateClerkResult>> ValidateClerkLoginAsync(ValidateClerkLoginRequest validateClerkLoginRequest);
        Task<ServiceResult<ReleaseInfo>> GetReleaseInfoAsync(CancellationToken cancellationToken);
    }
}
