/*
 * Signs a member in through the Facebook login SDK and then the app's auth API. SignInAsync checks
 * that the settings carry an app id, starts the SDK login and waits on a TaskCompletionSource that
 * the SDK callbacks complete. The access token captured on success goes to the auth service, and
 * the returned tokens are saved through the auth manager. A failure after the SDK login signs the
 * user out again and reports Canceled. The host activity forwards its activity results to
 * HandleOnActivityResult so the login manager can finish the flow.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using ApiService.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Interfaces.Enums;
using ApiService.Core.Interfaces;
using MITAREL.Core.Abstractions.Subjects;
using NORRATEC.Services.Subjects;
using Com.Tonestro.Facebookslim;
using NORRATEC.Services.Maui.Platforms.Android.Callbacks;
using NORRATEC.Services.Maui.Models;

namespace NORRATEC.Services.Maui
{
    public sealed class FacebookLoginService : IFacebookLoginService
    {
        private readonly IAuthService _authService;
        private readonly IAuthManager _authManager;
        private readonly IFacebookSettingsProvider _facebookSettingsProvider;
        private readonly IMitarelLogger _logger;
        private readonly IAppInstanceSettings _appInstanceSettings;
        /// <summary>
        /// Created lazily on first use through LoginManager and reused afterwards.
        /// </summary>
        private ILoginManagerSlim? _loginManager;
        /// <summary>
        /// Completed by whichever login callback fires first; replaced at the start of each login.
        /// </summary>
        private TaskCompletionSource<NorratecFacebookActionStatus>? _logInProcessTsc;
        private FacebookCallback? _callback;
        /// <summary>
        /// Token from the last successful login, kept only in memory; it is cleared on logout and
        /// is the sole source for IsSignedIn.
        /// </summary>
        private IAccessTokenSlim? _accessToken;
        public FacebookLoginService(IAuthService authService, IAuthManager authManager, IFacebookSettingsProvider facebookSettingsProvider, IMitarelLogger logger, IAppInstanceSettings appInstanceSettings)
        {
            _authService = authService;
            _authManager = authManager;
            _facebookSettingsProvider = facebookSettingsProvider;
            _logger = logger;
            _appInstanceSettings = appInstanceSettings;
        }

        public async Task<bool> CanSignInAsync(CancellationToken cancellationToken)
        {
            FacebookSettings facebookSettings = await _facebookSettingsProvider.GetSettingsAsync(cancellationToken);
            // AppId is nullable; sign-in is offered only when the settings provide one.
            return facebookSettings.AppId != null;
        }

        public bool IsSignedIn()
        {
            FacebookAccessToken token = GetCurrentAccessTokenInternal();
            return !string.IsNullOrEmpty(token.Token) && !token.IsExpired;
        }

        public void SignOut()
        {

            try
            {
                if (IsSignedIn())
                {
                    LogOutInternal();
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
            }
        }

        public async Task<FacebookLoginResult> SignInAsync(CancellationToken cancellationToken)
        {
            try
            {
                if (!await CanSignInAsync(cancellationToken))
                {
                    return new FacebookLoginResult(NorratecFacebookActionStatus.Canceled);
                }

                NorratecFacebookActionStatus result = await LogInInternalAsync(new[] { "public_profile", "email" });

                // Completed alone is not enough: a token must also be present and unexpired.
                if (result == NorratecFacebookActionStatus.Completed && IsSignedIn())
                {
                    FacebookSettings facebookSettings = await _facebookSettingsProvider.GetSettingsAsync(cancellationToken);

                    if (!facebookSettings.AppId.HasValue)
                    {
                        SignOut();
                        return new FacebookLoginResult(NorratecFacebookActionStatus.Canceled);
                    }

                    FacebookAccessToken token = GetCurrentAccessTokenInternal();
                    if (!await ApiLogInMemberAsync(token.Token, facebookSettings.AppId.Value))
                    {
                        SignOut();
                        return new FacebookLoginResult(NorratecFacebookActionStatus.Canceled);
                    }

                    return new FacebookLoginResult(NorratecFacebookActionStatus.Completed);
                }

                // A Completed status that reaches here had no usable token, so it is reported as
                // Canceled; AbortedByClient and Canceled pass through unchanged.
                return new FacebookLoginResult(result == NorratecFacebookActionStatus.Completed
                    ? NorratecFacebookActionStatus.Canceled
                    : result);
            }
            catch (Exception ex)
            {
                // Exceptions, including cancellation through the token passed in, are logged and
                // reported as Canceled.
                _logger.Error(ex);
                return new FacebookLoginResult(NorratecFacebookActionStatus.Canceled);
            }
        }

        /// <summary>
        /// Exchanges the Facebook token and app id for the app's own member session. On success the
        /// response tokens are saved; any unsuccessful result returns false without saving.
        /// </summary>
        private async Task<bool> ApiLogInMemberAsync(string facebookAccessToken, int facebookAppId)
        {
            ApiService.Common.DTO.ServiceResult<ApiService.DTO.Auth.MemberLoginResponse> serviceResult =
                await _authService.LoginMemberAsync(
                    new ApiService.DTO.Auth.LoginSocialMediaMemberRequest
                    {
                        AccessToken = facebookAccessToken,
                        AppId = facebookAppId
                    });

            if (!serviceResult.IsSuccess)
            {
                return false;
            }

            await SaveLoggedMemberAsync(facebookAccessToken, facebookAppId, serviceResult.Response);

            return true;
        }

        private async Task SaveLoggedMemberAsync(string facebookAccessToken, int facebookAppId, ApiService.DTO.Auth.MemberLoginResponse loginMemberResponse)
        {
            // The saved user keeps the Facebook token and app id, while the auth data holds the
            // access and refresh tokens returned by the API.
            ApiService.Core.Authentication.Users.SocialMediaMember user = new(facebookAccessToken, facebookAppId);

            ApiService.Core.Authentication.AuthData authData = new(loginMemberResponse.AccessToken, loginMemberResponse.RefreshToken);

            await _authManager.SaveLoggedUserAsync(user, authData);
        }

        #region Platform Specific Functions

        public ILoginManagerSlim LoginManager => _loginManager ??= LoginManagerSlimFactory.CreateInstance();

        public void HandleOnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
            LoginManager.OnActivityResult(requestCode, (int)resultCode, data);
        }

        private FacebookAccessToken GetCurrentAccessTokenInternal()
        {
            if (_accessToken == null) return default;

            string token = _accessToken.Token;

            long? expiresAtMilliseconds = _accessToken.Expires?.Time;
            long nowMilliseconds = Java.Util.Date.From(Java.Time.Instant.Now()).Time;
            // Expiry is compared in Unix milliseconds; when the token has no expiry date the
            // nullable comparison is false, so it counts as unexpired.
            bool isExpired = expiresAtMilliseconds < nowMilliseconds;

            return new FacebookAccessToken(token, isExpired);
        }

        private void LogOutInternal()
        {
            LoginManager.Logout();
            _accessToken = null;
        }

        private async Task<NorratecFacebookActionStatus> LogInInternalAsync(string[] permissions)
        {
            // The callback delegates map SDK success to Completed, error to Canceled and user
            // cancel to AbortedByClient.
            _callback = new FacebookCallback(OnLoginCanceled, OnLoginError, OnLoginSuccess);
            _logInProcessTsc = new TaskCompletionSource<NorratecFacebookActionStatus>();
            LoginManager.Login(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity, permissions, _callback);

            // The await ends only when a callback completes the task source, which depends on
            // activity results reaching HandleOnActivityResult.
            return await _logInProcessTsc.Task;
        }

        private void OnLoginSuccess(ILoginResultSlim slimResult)
        {
            // The token is stored before the task completes, so SignInAsync sees it when it
            // resumes.
            _accessToken = slimResult.AccessToken;

            HandleLoginResult(NorratecFacebookActionStatus.Completed);

        }

        private void OnLoginError(Java.Lang.Exception exception)
        {
            HandleLoginResult(NorratecFacebookActionStatus.Canceled);
        }

        private void OnLoginCanceled()
        {
            HandleLoginResult(NorratecFacebookActionStatus.AbortedByClient);
        }

        private void HandleLoginResult(NorratecFacebookActionStatus status)
        {
            // TrySetResult ignores any callback after the first, so repeated callbacks do not
            // throw.
            _logInProcessTsc?.TrySetResult(status);
        }
        #endregion
    }
}
