/*
 * Contract for storing and reading the logged-in user, its type and its AuthData tokens, with
 * separate clearing of the whole user or only its tokens.
 */
using System;
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;

namespace ApiService.Core.Interfaces;

public interface IAuthManager
{
	Task<IUser> GetLoggedUserAsync();

	Task<UserType> GetLoggedUserTypeAsync();

	Task<AuthData> GetAuthDataAsync();

	Task SaveLoggedUserAsync(IUser user, AuthData authData);

	Task<string> GetAccessTokenAsync();

	Task<Guid> GetRefreshTokenAsync();

	Task SaveAuthDataAsync(AuthData authData);

	void ClearLoggedUser();

	void ClearLoggedUserTokens();
}
