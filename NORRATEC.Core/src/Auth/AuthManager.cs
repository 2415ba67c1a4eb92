using System;
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.Core.Interfaces;

namespace NORRATEC.Core.Auth;

/// <summary>
/// Keeps the logged-in user and its tokens in the secure storage. The user is stored with its
/// type name, so it comes back as the same IUser implementation.
/// </summary>
public class AuthManager : IAuthManager
{
    private const string LoggedUserKey = "norratec_logged_user";
    private const string AccessTokenKey = "norratec_access_token";
    private const string RefreshTokenKey = "norratec_refresh_token";

    private readonly ISecureStorage _secureStorage;

    public AuthManager(ISecureStorage secureStorage)
    {
        _secureStorage = secureStorage;
    }

    public Task<IUser> GetLoggedUserAsync()
        => _secureStorage.GetDeserializedAsync<IUser>(LoggedUserKey);

    /// <summary>
    /// Throws when no user is logged in, since there is no type to tell.
    /// </summary>
    public async Task<UserType> GetLoggedUserTypeAsync()
    {
        var loggedUser = await GetLoggedUserAsync();

        return loggedUser?.Type ?? throw new InvalidOperationException("No user is logged in.");
    }

    public async Task<AuthData> GetAuthDataAsync()
        => new AuthData(await GetAccessTokenAsync(), await GetRefreshTokenAsync());

    public async Task SaveLoggedUserAsync(IUser user, AuthData authData)
    {
        await _secureStorage.ReplaceSerializedAsync(LoggedUserKey, user);
        await SaveAuthDataAsync(authData);
    }

    public Task<string> GetAccessTokenAsync()
        => _secureStorage.GetAsync(AccessTokenKey);

    /// <summary>
    /// Guid.Empty when no refresh token is stored or the stored one cannot be read.
    /// </summary>
    public async Task<Guid> GetRefreshTokenAsync()
    {
        var refreshToken = await _secureStorage.GetAsync(RefreshTokenKey);

        return Guid.TryParse(refreshToken, out var result) ? result : Guid.Empty;
    }

    public async Task SaveAuthDataAsync(AuthData authData)
    {
        await _secureStorage.ReplaceAsync(AccessTokenKey, authData.AccessToken);
        await _secureStorage.ReplaceAsync(RefreshTokenKey, authData.RefreshToken.ToString());
    }

    public void ClearLoggedUser()
    {
        _secureStorage.Remove(LoggedUserKey);
        ClearLoggedUserTokens();
    }

    public void ClearLoggedUserTokens()
    {
        _secureStorage.Remove(AccessTokenKey);
        _secureStorage.Remove(RefreshTokenKey);
    }
}
