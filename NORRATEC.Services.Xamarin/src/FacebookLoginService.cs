/*
 * Signs a member in through the Facebook client plugin. It then exchanges the Facebook token for
 * the app's own access and refresh tokens through the auth service and saves them with the auth
 * manager. Settings are initialized first through CanSignInAsync. A failure after the Facebook
 * step calls SignOut to end the Facebook session. Almost every failure is reported as
 * ErrorRequiredParamsWhileLogin, and exceptions are logged rather than thrown.
 */
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces;
using Plugin.FacebookClient;
using System;
using System.Threading.Tasks;
using ApiService.Core.Interfaces;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Authentication;
using NORRATEC.Interfaces.Models;
using System.Threading;
using NORRATEC.Logging.Abstractions;

namespace NORRATEC.Services.Xamarin
{
	public sealed class FacebookLoginService : IFacebookLoginService
	{
		private readonly IAuthService _authService;
		private readonly IAuthManager _authManager;
		private readonly IAppInstanceSettings _appInstanceSettings;
		private readonly IFacebookSettingsProvider _facebookSettingsProvider;
		private readonly ILogger _logger;

		public FacebookLoginService(IAuthService authService, IAuthManager authManager,
			IAppInstanceSettings appInstanceSettings, IFacebookSettingsProvider facebookSettingsProvider,
			ILogger logger)
		{
			_authService = authService;
			_authManager = authManager;
			_appInstanceSettings = appInstanceSettings;
			_facebookSettingsProvider = facebookSettingsProvider;
			_logger = logger;
		}

		public async Task<bool> CanSignInAsync(CancellationToken cancellationToken)
		{
			try
			{
				await _facebookSettingsProvider.InitializeAsync(cancellationToken);

				// The answer is the initialized flag read after initialization. Any exception from
				// initialization yields false.
				return _appInstanceSettings.IsFacebookClientInitialized;
			}
			catch
			{
				return false;
			}
		}

		public bool IsSignedIn()
		{
			// Being signed in requires an initialized client, a non-empty token and a token expiry
			// later than the current UTC time.
			return _appInstanceSettings.IsFacebookClientInitialized &&
				   !string.IsNullOrEmpty(CrossFacebookClient.Current.ActiveToken) &&
				   CrossFacebookClient.Current.TokenExpirationDate > DateTime.UtcNow;
		}

		public void SignOut()
		{
			try
			{
				if (IsSignedIn())
				{
					CrossFacebookClient.Current.Logout();
				}
			}
			catch (Exception e)
			{
				_logger.Log(e);
			}
		}

		public async Task<FacebookLoginResult> SignInAsync(CancellationToken cancellationToken)
		{
			try
			{
				if (!await CanSignInAsync(cancellationToken))
				{
					return
						new FacebookLoginResult(NorratecFacebookActionStatus.ErrorRequiredParamsWhileLogin);
				}

				// Requests the public_profile and email permissions.
				var fbLoginResponse = await CrossFacebookClient.Current.LoginAsync(new string[] { "public_profile", "email" });

				// A Completed status still fails when Data is false or IsSignedIn finds no valid
				// token, and that case maps to ErrorRequiredParamsWhileLogin. Other statuses are
				// converted, e.g. Canceled stays Canceled.
				if (fbLoginResponse.Status != FacebookActionStatus.Completed || !fbLoginResponse.Data || !IsSignedIn())
				{
					return new FacebookLoginResult(fbLoginResponse.Status == FacebookActionStatus.Completed
						? NorratecFacebookActionStatus.ErrorRequiredParamsWhileLogin
						: ConvertToNorratecFacebookActionStatus(fbLoginResponse.Status));
				}
				
				var facebookSettings = await _facebookSettingsProvider.GetSettingsAsync(cancellationToken);

				// Without an app id the token cannot be sent to the API, so the Facebook session
				// is ended.
				if (!facebookSettings.AppId.HasValue)
				{
					SignOut();

					return new FacebookLoginResult(
						NorratecFacebookActionStatus.ErrorRequiredParamsWhileLogin);
				}

				if (!await ApiLogInMemberAsync(CrossFacebookClient.Current.ActiveToken, facebookSettings.AppId.Value))
				{
					SignOut();

					return new FacebookLoginResult(
						NorratecFacebookActionStatus.ErrorRequiredParamsWhileLogin);
				}

				return new FacebookLoginResult(NorratecFacebookActionStatus.Completed);
			}
			catch (Exception e)
			{
				_logger.Log(e);

				return new FacebookLoginResult(
					  NorratecFacebookActionStatus.ErrorRequiredParamsWhileLogin);
			}
		}

		private async Task<bool> ApiLogInMemberAsync(string facebookAccessToken, int facebookAppId)
		{
			var apiLoginSocialMemberResult = await _authService.LoginMemberAsync(
				new ApiService.DTO.Auth.LoginSocialMediaMemberRequest
				{
					AccessToken = facebookAccessToken,
					AppId = facebookAppId
				});

			// Nothing is saved when the API login fails.
			if (!apiLoginSocialMemberResult.IsSuccess)
			{
				return false;
			}

			await SaveLoggedMemberAsync(facebookAccessToken, facebookAppId, apiLoginSocialMemberResult.Response);

			return true;
		}

		private async Task SaveLoggedMemberAsync(string facebookAccessToken, int facebookAppId, ApiService.DTO.Auth.MemberLoginResponse loginMemberResponse)
		{
			var user = new SocialMediaMember(facebookAccessToken, facebookAppId);
			// The stored user keeps the Facebook token and app id. AuthData holds the tokens
			// returned by the API.
			var authData = new AuthData(loginMemberResponse.AccessToken, loginMemberResponse.RefreshToken);

			await _authManager.SaveLoggedUserAsync(user, authData);
		}

		private static NorratecFacebookActionStatus ConvertToNorratecFacebookActionStatus(
			FacebookActionStatus status)
		{
			switch (status)
			{
				case FacebookActionStatus.Completed:
					return NorratecFacebookActionStatus.Completed;
				case FacebookActionStatus.Canceled:
					return NorratecFacebookActionStatus.Canceled;
				case FacebookActionStatus.Unauthorized:
					return NorratecFacebookActionStatus.Unauthorized;
				case FacebookActionStatus.Error:
					return NorratecFacebookActionStatus.ErrorRequiredParamsWhileLogin;
				default:
					// An unlisted status throws here. Inside SignInAsync the exception is caught
					// and logged, and the result is ErrorRequiredParamsWhileLogin.
					throw new ArgumentOutOfRangeException(nameof(status), $"{status} is not supported");
			}
		}
	}
}
