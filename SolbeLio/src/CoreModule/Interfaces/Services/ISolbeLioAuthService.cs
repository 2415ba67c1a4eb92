using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.DTO.Auth;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// SaveLoggedUserAsync persists the login response, mobile number, country id and password, and
/// SignOutAsync clears that storage. GetLoggedUserAsync may return null, so callers must handle a
/// missing user.
/// </summary>
public interface ISolbeLioAuthService
{
    /// <summary>
    /// Saves the logged user after successful login
    /// </summary>
    /// <param name="loginResponse">The login response from the service</param>
    /// <param name="mobileNumber">The mobile number of the user</param>
    /// <param name="mobilePhoneCountryId">The id of the country of the mobile number</param>
    /// <param name="password">The password of the member</param>
    /// <returns>A void value task</returns>
    Task SaveLoggedUserAsync(MemberLoginResponse loginResponse, string mobileNumber, int mobilePhoneCountryId, string password);

    /// <summary>
    /// Return logged user from persistent storage
    /// </summary>
    /// <returns><see cref="IUser" /> object</returns>
    Task<IUser?> GetLoggedUserAsync();

    /// <summary>
    /// Return logged <see cref="UserType"/> from persistent storage
    /// </summary>
    /// <returns><see cref="UserType" /> value</returns>
    Task<UserType> GetLoggedUserTypeAsync();

    /// <summary>
    /// Sign out a logged user and cleans persist storage
    /// </summary>
    Task SignOutAsync();
}
