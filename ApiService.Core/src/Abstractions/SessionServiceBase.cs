/*
 * Recovers an API session when the server reports an expired session or an unauthorized call. An
 * expired session is first renewed with the stored refresh token through the subclass's
 * RefreshTokenAsync, and the new tokens are saved through IAuthManager. If no usable tokens come
 * back, it falls back to logging the stored user in again via LoginMemberAsync, which is also the
 * whole response to an unauthorized call. Each path keeps one shared task guarded by its own
 * semaphore, so concurrent callers join the run in progress instead of starting duplicate
 * refreshes or logins.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Interfaces;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;

namespace ApiService.Core.Abstractions
{
    public abstract class SessionServiceBase : BaseService, ISessionService
    {
        protected readonly IAuthManager _authManager;
        private readonly SemaphoreSlim _handleHandleSessionExpiredTaskSemaphore;
        private readonly SemaphoreSlim _handleHandleUnauthorizedTaskSemaphore;
        /// <summary>
        /// Shared in-flight tasks, null until the first call and replaced only after IsFinished
        /// reports true for the previous one.
        /// </summary>
        private Task<bool> _handleHandleSessionExpiredTask;
        private Task<bool> _handleHandleUnauthorizedTask;
        
        private string _refreshTokenPath;

        protected abstract string GetRefreshTokenPath();
        protected abstract Task<bool> LoginMemberAsync(IUser loggedUser);

        protected abstract Task<(string accessToken, Guid refreshToken)> RefreshTokenAsync(Guid refreshToken);

        /// <summary>
        /// Cached on first read; if GetRefreshTokenPath returns null, it is called again on the
        /// next read.
        /// </summary>
        public string RefreshTokenPath => _refreshTokenPath ??= GetRefreshTokenPath();

        protected SessionServiceBase(
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper internetConnectionHelper,
            IRequestHandler requestHandler,
            IAuthManager authManager
        ) : base(logger, internetConnectionHelper, requestHandler)
        {
            _authManager = authManager;
            _handleHandleSessionExpiredTaskSemaphore = new SemaphoreSlim(1, 1);
            _handleHandleUnauthorizedTaskSemaphore = new SemaphoreSlim(1, 1);
        }

        public async Task<bool> HandleSessionExpiredAsync() =>
            await SecureRunAsync(SecureHandleSessionExpiredAsync);

        public async Task<bool> HandleUnauthorizedAsync() =>
            await SecureRunAsync(SecureUnauthorizedAsync);

        private async Task<bool> SecureHandleSessionExpiredAsync()
        {
            // Checked once without the semaphore so callers arriving while a refresh runs skip
            // locking, then again inside it so two callers that both saw a finished task don't
            // each start one.
            if (_handleHandleSessionExpiredTask?.IsFinished() ?? true)
            {
                try
                {
                    await _handleHandleSessionExpiredTaskSemaphore.WaitAsync();
                    if (_handleHandleSessionExpiredTask?.IsFinished() ?? true)
                    {
                        _handleHandleSessionExpiredTask =
                            AsyncStatics.ExecuteTaskOnThreadPoolAsync(InternalHandleSessionExpiredAsync);
                    }
                }
                finally
                {
                    _handleHandleSessionExpiredTaskSemaphore.Release();
                }
            }

            // Awaited after the semaphore is released, so every caller arriving in the same window
            // gets the same bool from a single run.
            return await _handleHandleSessionExpiredTask;
        }

        private async Task<bool> SecureUnauthorizedAsync()
        {
            // Same double check as the expired-session path, but it starts TryLoginMemberAsync
            // directly, with no refresh attempt.
            if (_handleHandleUnauthorizedTask?.IsFinished() ?? true)
            {
                try
                {
                    await _handleHandleUnauthorizedTaskSemaphore.WaitAsync();
                    if (_handleHandleUnauthorizedTask?.IsFinished() ?? true)
                    {
                        _handleHandleUnauthorizedTask =
                            AsyncStatics.ExecuteTaskOnThreadPoolAsync(TryLoginMemberAsync);
                    }
                }
                finally
                {
                    _handleHandleUnauthorizedTaskSemaphore.Release();
                }
            }

            return await _handleHandleUnauthorizedTask;
        }

        private async Task<bool> InternalHandleSessionExpiredAsync()
        {
            var refreshToken = await _authManager.GetRefreshTokenAsync();
            // When GetRefreshTokenAsync yields Guid.Empty, no refresh request is made and the
            // result is false, without a login attempt.
            if (refreshToken == Guid.Empty)
            {
                return false;
            }

            var refreshTokenResponse = await RefreshTokenAsync(refreshToken);
            // A refresh counts only when both a non-empty access token and a refresh token other
            // than Guid.Empty came back; anything else drops to a full re-login.
            if (!string.IsNullOrEmpty(refreshTokenResponse.accessToken) &&
                refreshTokenResponse.refreshToken != Guid.Empty)
            {
                await SaveAuthDataAsync(refreshTokenResponse);
                return true;
            }

            return await TryLoginMemberAsync();
        }

        protected virtual async Task<bool> TryLoginMemberAsync()
        {
            // Tokens are cleared before the login attempt, so they stay cleared when no logged
            // user is stored and false is returned.
            _authManager.ClearLoggedUserTokens();

            var loggedUser = await _authManager.GetLoggedUserAsync();
            if (loggedUser == null)
            {
                return false;
            }

            return await LoginMemberAsync(loggedUser);
        }

        private async Task SaveAuthDataAsync((string accessToken, Guid refreshToken) response)
        {
            var authData = new AuthData(response.accessToken, response.refreshToken);
            await _authManager.SaveAuthDataAsync(authData);
        }
    }
}
