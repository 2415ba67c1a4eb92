/*
 * Sends HTTP requests through Flurl and writes a debug trace of each call. GetResponseMessageAsync
 * builds a request from the client provider, lets a matching authenticator decorate it, sends it,
 * and records timing and the response on the shared NorratecCall. SecureRunAndLogAsync wraps such
 * work: it maps timeouts and cancellations to status codes, logs other exceptions, checks them for
 * a TLS authentication cause, and passes the call to RawLog on every path. The trace is built only
 * when a response-related logging option is set.
 */
using ApiService.Common.DTO;
using ApiService.Common.Enums;
using ApiService.Common.Extensions;
using ApiService.Core.Abstractions.Interfaces;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using Flurl.Http;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Logging.Abstractions.Enums;
using MITAREL.Logging.Abstractions.Interfaces;

namespace ApiService.Core.Abstractions
{
    public abstract class RequestHandlerBase
    {
        /// <summary>
        /// Sortable timestamp with seven fractional-second digits, formatted with the invariant
        /// culture so logs read the same under any locale.
        /// </summary>
        private const string LogDateTimeFormat = "yyyy-MM-dd HH:mm:ss.fffffff";

        protected readonly IFlurlClientProvider _clientProvider;
        protected readonly ILoggingConfiguration _loggingConfiguration;
        protected readonly IMitarelLogger _logger;
        /// <summary>
        /// Copied to a list in the constructor and searched in order, so the first authenticator
        /// whose host matches wins.
        /// </summary>
        protected readonly IList<IAuthenticator> _authenticators;
        protected readonly IAsyncHelper _asyncHelper;
        private readonly ISslCertificateErrorHandler _sslCertificateErrorHandler;
        /// <summary>
        /// True if any of the Response, ResponseHeader or ResponseBody options is set; otherwise
        /// RawLog returns without building anything.
        /// </summary>
        protected bool IsLoggingEnabled =>
            _loggingConfiguration.HasOption(LoggingOptions.Response) ||
            _loggingConfiguration.HasOption(LoggingOptions.ResponseHeader) ||
            _loggingConfiguration.HasOption(LoggingOptions.ResponseBody);

        protected RequestHandlerBase(IAsyncHelper asyncHelper,
            ISslCertificateErrorHandler sslCertificateErrorHandler, IMitarelLogger logger,
            ILoggingConfiguration loggingConfiguration, IFlurlClientProvider clientProvider,
            IAuthenticator[] authenticators)
        {
            _asyncHelper = asyncHelper;
            _sslCertificateErrorHandler = sslCertificateErrorHandler;
            _logger = logger;
            _loggingConfiguration = loggingConfiguration;
            _clientProvider = clientProvider;
            _authenticators = authenticators.ToList();
        }

        /// <summary>
        /// Returns default(T) on every failure path, so callers see null or zero rather than an
        /// exception. Anything other than a timeout or a cancellation is stored on the call, logged
        /// and checked for an SSL cause.
        /// </summary>
        protected async Task<T> SecureRunAndLogAsync<T>(Func<NorratecCall, CancellationToken, Task<T>> func, NorratecCall norratecCall, CancellationToken cancellationToken)
        {
            T serviceResult;
            try
            {
                serviceResult = await func.Invoke(norratecCall, cancellationToken);
            }
            catch (FlurlHttpTimeoutException)
            {
                // FlurlHttpTimeoutException derives from FlurlHttpException, so this clause must
                // stay ahead of the cancellation filter to keep timeouts distinct. A timeout
                // records only the status code, not the exception.
                norratecCall.StatusCode = HttpResponseStatusCode.RequestTimeout;
                return default;
            }
            catch (FlurlHttpException) when (cancellationToken.IsCancellationRequested)
            {
                norratecCall.StatusCode = HttpResponseStatusCode.OperationCanceled;
                return default;
            }
            catch (Exception exception)
            {
                norratecCall.Exception = exception;
                _logger.Error(exception);
                HandlePotentialSslIssue(exception);
                return default;
            }
            finally
            {
                // Runs after success and after each handled failure, so every call produces one
                // trace when logging is enabled.
                RawLog(norratecCall);
            }
            return serviceResult;
        }

        protected void HandlePotentialSslIssue(Exception ex)
        {
            // Only the chain exception → HttpRequestException → AuthenticationException counts.
            // The handler runs in the background, so the failing call returns without waiting on
            // it.
            if (ex.InnerException is HttpRequestException requestException && requestException.InnerException is AuthenticationException)
            {
                _asyncHelper.FireTaskAndForget(() => _sslCertificateErrorHandler.HandleAsync());
            }
        }

        protected async Task GetResponseMessageAsync<T>(NorratecCall call, RequestInfoBase<T> requestInfo, CancellationToken cancellationToken)
        {
            HttpContent content = null;
            try
            {
                var client = _clientProvider.Get(requestInfo.Url);
                var request = client.CreateRequest(requestInfo.Url);
                var authenticator = _authenticators.FirstOrDefault(authenticator =>
                    request.Url.Host.Equals(authenticator.Host, StringComparison.InvariantCultureIgnoreCase));

                call.Request = authenticator != null ? await authenticator.AuthenticateAsync(request, call.Payload) : request;

                content = requestInfo.RequestContent?.GetHttpContent();
                // Stamped after authentication, so time spent obtaining credentials falls before
                // the start time.
                call.Started = DateTime.Now;
                call.Response = await call.Request.SendAsync(requestInfo.Method, content, HttpCompletionOption.ResponseContentRead, cancellationToken);
            }
            finally
            {
                // The content is disposed and Ended is stamped whether sending succeeds or throws,
                // so RawLog can report an end time for timed-out or cancelled calls too.
                content?.Dispose();
                call.Ended = DateTime.Now;
            }
        }

        /// <summary>
        /// Formats the call as tab-indented lines at Debug level. When an exception was recorded,
        /// the trace ends with it instead of the end time, duration, status and response.
        /// </summary>
        private void RawLog(NorratecCall call)
        {
            if (!IsLoggingEnabled)
                return;

            try
            {
                var stringBuilder = GetStringBuilderWithNorratecPrefix(call.Request, call.Payload, call.Started, !call.StatusCode.IsValidResponseCode());

                if (call.Exception != null)
                {
                    stringBuilder.AppendLine(string.Empty).Append('\t').Append(call.Exception);
                    _logger.Debug(stringBuilder.ToString());
                    return;
                }

                stringBuilder.Append('\t').Append("Ended:").Append('\t', 3).AppendLine(call.Ended.ToString(LogDateTimeFormat, CultureInfo.InvariantCulture))
                            .Append('\t').Append("Duration:").Append('\t', 2)
                            .Append(call.Duration.ToString()).AppendLine(string.Empty)
                            .Append('\t').Append("Status Code:").Append('\t').Append((int)call.StatusCode).Append('\t').Append(call.StatusCode);

                if (!string.IsNullOrEmpty(call.RawResponse))
                {
                    stringBuilder.AppendLine(string.Empty).Append('\t')
                                        .Append("Response:").Append('\t').Append(call.RawResponse);
                }

                _logger.Debug(stringBuilder.ToString());
            }
            catch (Exception exception)
            {
                // Errors while formatting are logged and swallowed because this runs inside a
                // finally block, where a throw would replace the call's result.
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Builds the shared head of every trace: an "[ApiRequest]" marker, tagged "[Error]" when
        /// isError, then the verb and URL, one line per header, the payload if non-empty, and the
        /// start time.
        /// </summary>
        private static StringBuilder GetStringBuilderWithNorratecPrefix(IFlurlRequest request, string payload, DateTime started, bool isError)
        {
            var stringBuilder = new StringBuilder().AppendLine()
                .Append('\t').Append("[ApiRequest]").AppendLine(isError ? "[Error]" : string.Empty)
                .Append('\t').Append(request.Verb).Append('\t').Append(request.Url.ToString());

            foreach (var (key, value) in request.Headers)
            {
                // Authorization values are replaced by "***" whatever the header's casing, so
                // credentials from that header stay out of the log.
                var headerValue = string.Equals(key, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : value;
                stringBuilder.AppendLine().Append('\t').Append(key).Append('\t').Append(headerValue);
            }

            if (!string.IsNullOrEmpty(payload))
            {
                stringBuilder.AppendLine(string.Empty).Append('\t')
                    .Append("Payload:").Append('\t', 2).Append(payload);
            }

            stringBuilder.AppendLine().Append('\t')
                .Append("Started:").Append('\t', 2).AppendLine(started.ToString(LogDateTimeFormat, CultureInfo.InvariantCulture));

            return stringBuilder;
        }
    }
}
