/*
 * Provides the token-refresh steps that SessionServiceBase asks for by passing them to the auth
 * service. This covers the path of the refresh endpoint and the refresh call itself. The class
 * stays abstract, and subclasses provide the rest.
 */
using System;
using System.Threading.Tasks;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace ApiService.Services
{
    public abstract class TaskApiSessionServiceBase : SessionServiceBase
    {
        readonly Interfaces.IAuthService _authService;

        protected TaskApiSessionServiceBase(IMitarelLogger logger,
                                            IMitarelInternetConnectionHelper internetConnectionHelper,
                                            IRequestHandler requestHandler,
                                            IAuthManager authManager,
                                            Interfaces.IAuthService authService)
            : base(logger, internetConnectionHelper, requestHandler, authManager)
        {
            _authService = authService;
        }

        protected override string GetRefreshTokenPath()
        {
            // Request info is built with Guid.Empty only to read its URL. The last path segment is
            // then removed and the remaining path is returned.
            return _authService.GetRefreshTokenRequestInfo(Guid.Empty).Url.RemovePathSegment().Path;
        }

        protected override async Task<(string accessToken, Guid refreshToken)> RefreshTokenAsync(Guid refreshToken)
        {
            var result = await _authService.RefreshTokenAsync(refreshToken);

            // A null response is reported as an empty access token and Guid.Empty, not as an
            // exception.
            if (result.Response is null)
                return ("", Guid.Empty);

            return (result.Response.AccessToken, result.Response.RefreshToken);
        }
    }
}
