using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.Auth;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Sign-in for members and for POS clerks; every call wraps its response in a ServiceResult, so
  /// failures come back as a result rather than only as a thrown exception.
  /// </summary>
  public interface IAuthBusinessLogic
  {
    /// <summary>
    /// Authenticates a member against the API with email and password
    /// </summary>
    /// <returns>Return the token information and the user information</returns>
    Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(MemberLoginRequest memberLoginRequest);

    /// <summary>
    /// Authenticates a member against the API with Social Media credentials
    /// </summary>
    /// <returns>Return the token information and the user information</returns>
    Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest);

    /// <summary>
    /// Authenticates a POS clerk against the API with password
    /// </summary>
    Task<ServiceResult<ClerkLoginResponse>> LoginClerkAsync(LoginClerkRequest loginClerkRequest);
  }
}
