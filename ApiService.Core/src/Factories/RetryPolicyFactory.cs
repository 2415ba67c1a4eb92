/*
 * Builds a Polly retry policy for expired sessions. An Unauthorized status triggers it from any
 * path. A SessionTimedOut status triggers it except on the refresh-token path. Before each retry
 * the session service tries to restore the session; when that succeeds, the request's
 * Authorization header is replaced with a fresh bearer token from the auth manager. Exceptions
 * raised while handling are logged and not rethrown.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.Core.Interfaces;
using Polly;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace ApiService.Core.Factories
{
    public class RetryPolicyFactory : IRetryPolicyFactory
    {
        private readonly ISessionService _sessionService;
        private readonly IMitarelLogger _logger;
        private readonly IAuthManager _authManager;

        public RetryPolicyFactory(ISessionService sessionService, IMitarelLogger logger, IAuthManager authManager)
        {
            _sessionService = sessionService;
            _logger = logger;
            _authManager = authManager;
        }

        /// <summary>
        /// RetryAsync(3, ...) allows up to three retries, so one request can be sent four times in
        /// total. HandleSessionExpiredAsync runs before each retry.
        /// </summary>
        public IAsyncPolicy<HttpResponseMessage> GetRetryPolicy() => Policy.HandleResult<HttpResponseMessage>(responseMessage => ShouldHandleSessionExpired(responseMessage, _sessionService.RefreshTokenPath)!)
            .RetryAsync(3, HandleSessionExpiredAsync);

        private async Task HandleSessionExpiredAsync(DelegateResult<HttpResponseMessage> outcome, int retryCount, Context context)
        {
            try
            {
                var statusCode = (HttpResponseStatusCode)outcome.Result.StatusCode;
                // Unauthorized and SessionTimedOut each go to their own session-service handler.
                // Any other status is logged as unsupported and yields false.
                var shouldRetry = statusCode switch
                {
                    HttpResponseStatusCode.Unauthorized => await _sessionService.HandleUnauthorizedAsync(),
                    HttpResponseStatusCode.SessionTimedOut => await _sessionService.HandleSessionExpiredAsync(),
                    _ => HandleException(new ArgumentOutOfRangeException(nameof(statusCode), statusCode, $"{statusCode} is not supported"))
                };
                
                if (!shouldRetry)
                {
                    _logger.Information($"{statusCode} has FAILED to be handled");
                    
                    return;
                }
                
                // Reached only after the session handler reported success, so the token fetched
                // next belongs to the restored session.
                await RefreshAuthorizationHeaderAsync(outcome.Result);
                
                _logger.Information($"Retry due to {statusCode}");
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }

        private async Task RefreshAuthorizationHeaderAsync(HttpResponseMessage result)
        {
            // Removing the old header first keeps the reused request message from carrying two
            // Authorization values.
            if (result.RequestMessage!.Headers.Contains("Authorization")) result.RequestMessage.Headers.Remove("Authorization");

            var accessToken = await _authManager.GetAccessTokenAsync();

            result.RequestMessage.Headers.Add("Authorization", $"Bearer {accessToken}");
        }

        private static bool ShouldHandleSessionExpired(HttpResponseMessage responseMessage, string refreshTokenPath)
        {
            var statusCode = (HttpResponseStatusCode)responseMessage.StatusCode;

            // && binds tighter than ||, so the refresh-path exclusion applies only to
            // SessionTimedOut. Skipping a timed-out refresh call stops a refresh from triggering
            // another refresh.
            return statusCode == HttpResponseStatusCode.Unauthorized
                   || statusCode == HttpResponseStatusCode.SessionTimedOut && !responseMessage.RequestMessage!.RequestUri!.PathAndQuery.Contains(refreshTokenPath);
        }

        /// <summary>
        /// Logs and returns false, so the switch expression above can produce a bool for
        /// unsupported statuses.
        /// </summary>
        private bool HandleException(Exception exception)
        {
            _logger.Error(exception, null);

            return false;
        }
    }
}
