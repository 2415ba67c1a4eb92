/*
 * Recovers an authenticated session after a request fails, either by refreshing the tokens or by
 * logging the stored user in again through a subclass's LoginMemberAsync. Each public handler runs
 * through SecureRunAsync and then awaits one shared recovery task. Concurrent callers therefore
 * join the same recovery rather than each starting one. A semaphore with a double check guards
 * creating that task, and a finished task is replaced on the next call. Session expiry tries the
 * refresh token first and falls back to a new login.
 */
using ApiService.Core.Abstractions;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;
using AuthData = ApiService.Core.Authentication.AuthData;

namespace NORRATEC.Core.Services;

public abstract class SessionService : BaseService, ISessionService
{
    protected readonly IAuthManager _authManager;
    private readonly IAuthService _authService;
    /// <summary>
    /// Each semaphore has a count of 1, so only one caller at a time can check and replace the
    /// matching shared task.
    /// </summary>
    private readonly SemaphoreSlim _handleHandleSessionExpiredTaskSemaphore;
    private readonly SemaphoreSlim _handleHandleUnauthorizedTaskSemaphore;
    /// <summary>
    /// Null until first use; kept and reused while unfinished so that waiting callers share its
    /// result.
    /// </summary>
    private Task<bool> _handleHandleSessionExpiredTask;
    private Task<bool> _handleHandleUnauthorizedTask;

    protected SessionService(
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper internetConnectionHelper,
        IRequestHandler requestHandler,
        IAuthService authService,
        IAuthManager authManager)
        : base(logger, internetConnectionHelper, requestHandler)
    {
        _authService = authService;
        _authManager = authManager;
        _handleHandleSessionExpiredTaskSemaphore = new SemaphoreSlim(1, 1);
        _handleHandleUnauthorizedTaskSemaphore = new SemaphoreSlim(1, 1);
    }

    /// <summary>
    /// The refresh endpoint's path without the token segment, so it matches any refresh token.
    /// </summary>
    public string RefreshTokenPath => _authService.GetRefreshTokenRequestInfo(Guid.Empty).Url.RemovePathSegment().Path;

    public async Task<bool> HandleSessionExpiredAsync()
    {
        return await SecureRunAsync(
            SecureHandleSessionExpiredAsync,
            false);
    }

    public async Task<bool> HandleUnauthorizedAsync()
    {
        return await SecureRunAsync(
            SecureUnauthorizedAsync,
            false);
    }

    private async Task<bool> SecureHandleSessionExpiredAsync()
    {
        // The unlocked check skips the semaphore while a recovery is already running. The check is
        // repeated after the wait because another caller may have started a task in between.
        if (_handleHandleSessionExpiredTask is null || _handleHandleSessionExpiredTask.IsFinished())
        {
            try
            {
                await _handleHandleSessionExpiredTaskSemaphore.WaitAsync();

                if (_handleHandleSessionExpiredTask is null || _handleHandleSessionExpiredTask.IsFinished())
                {
                    // The task is stored before the semaphore is released, so later callers find
                    // it and await it instead of starting a second recovery.
                    _handleHandleSessionExpiredTask
                        = AsyncStatics.ExecuteTaskOnThreadPoolAsync(
                            InternalHandleSessionExpiredAsync);
                }
            }
            finally
            {
                _handleHandleSessionExpiredTaskSemaphore.Release();
            }
        }

        // Every caller, including those that skipped the lock, awaits the same task and gets the
        // same bool.
        return await _handleHandleSessionExpiredTask;
    }

    private async Task<bool> SecureUnauthorizedAsync()
    {
        if (_handleHandleUnauthorizedTask is null || _handleHandleUnauthorizedTask.IsFinished())
        {
            try
            {
                await _handleHandleUnauthorizedTaskSemaphore.WaitAsync();

                if (_handleHandleUnauthorizedTask is null || _handleHandleUnauthorizedTask.IsFinished())
                {
                    _handleHandleUnauthorizedTask
                        = AsyncStatics.ExecuteTaskOnThreadPoolAsync(
                            AuthenticateUserAsync);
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
        // Without a stored refresh token no refresh call is made and recovery fails.
        if (refreshToken == Guid.Empty)
        {
            return false;
        }

        var refreshResult = await _authService.RefreshTokenAsync(refreshToken);
        // A refresh counts as successful only when the response has a non-empty access token and a
        // non-empty refresh token. Any other result falls through to a full login with the stored
        // user.
        if (refreshResult.Response is { AccessToken.Length: > 0 } && refreshResult.Response.RefreshToken != Guid.Empty)
        {
            await SaveAuthDataAsync(refreshResult.Response);

            return true;
        }

        return await AuthenticateUserAsync();
    }

    private async Task<bool> AuthenticateUserAsync()
    {
        var loggedUser = await _authManager.GetLoggedUserAsync();
        if (loggedUser is null)
        {
            return false;
        }

        // The logged user's tokens are cleared before the fresh login is attempted.
        _authManager.ClearLoggedUserTokens();

        return await LoginMemberAsync(loggedUser);
    }

    protected abstract Task<bool> LoginMemberAsync(IUser loggedUser);

    private async Task SaveAuthDataAsync(MemberLoginResponse response)
    {
        // Both new tokens from the response are stored together through the auth manager.
        var authData = new AuthData(response.AccessToken, response.RefreshToken);
        await _authManager.SaveAuthDataAsync(authData);
    }
}
