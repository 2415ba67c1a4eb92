/*
 * Runs typed GET, POST, PUT, PATCH and DELETE requests and turns each into a ServiceResult that
 * holds the parsed body, status code, exception and raw response text. Every public method moves
 * the work onto the thread pool. InternalExecuteRequestAsync then creates a NorratecCall and
 * passes it through the base class's SecureRunAndLogAsync. The base GetResponseMessageAsync fills
 * the call's Response and StatusCode, which this class reads right after the call returns.
 * ExecuteRawAsync returns the body as text instead of parsing it as JSON.
 */
using ApiService.Common.DTO;
using ApiService.Common.Extensions;
using ApiService.Common.Interfaces;
using ApiService.Core.Abstractions;
using ApiService.Core.Abstractions.Interfaces;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using Flurl.Http;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Logging.Abstractions.Interfaces;
using static MITAREL.Agnostics.Abstractions.AsyncStatics;

namespace ApiService.Core.Handlers
{
    [SuppressMessage("Style", "IDE0060")]
    public sealed class RequestHandler : RequestHandlerBase, IRequestHandler
    {
        public RequestHandler(
            IAsyncHelper asyncHelper,
            ISslCertificateErrorHandler sslCertificateErrorHandler,
            IMitarelLogger logger,
            ILoggingConfiguration loggingConfiguration,
            IFlurlClientProvider clientProvider,
            IAuthenticator[] authenticators)
            :
            base(asyncHelper, sslCertificateErrorHandler, logger, loggingConfiguration, clientProvider, authenticators)
        {
        }

        public async Task<ServiceResult<TResult>> ExecuteAsync<TResult>(GetRequestInfo<TResult> requestInfo, CancellationToken cancellationToken)
            => await ExecuteRequestAsync(requestInfo, cancellationToken);

        /// <summary>
        /// Only the GET overloads accept a cancellation token. POST, PUT, PATCH and DELETE run with
        /// the default token and cannot be cancelled by the caller.
        /// </summary>
        public async Task<ServiceResult<TResult>> ExecuteAsync<TResult>(PostRequestInfo<TResult> requestInfo)
            => await ExecuteRequestAsync(requestInfo);

        public async Task<ServiceResult<TResult>> ExecuteAsync<TResult>(PutRequestInfo<TResult> requestInfo)
            => await ExecuteRequestAsync(requestInfo);

        public async Task<ServiceResult<TResult>> ExecuteAsync<TResult>(PatchRequestInfo<TResult> requestInfo)
            => await ExecuteRequestAsync(requestInfo);

        public async Task<ServiceResult<TResult>> ExecuteAsync<TResult>(DeleteRequestInfo<TResult> requestInfo)
            => await ExecuteRequestAsync(requestInfo);

        /// <summary>
        /// Passing GetRawContentAsync as the custom reader skips JSON parsing, so the response body
        /// comes back unchanged as a string.
        /// </summary>
        public async Task<ServiceResult<string>> ExecuteRawAsync(GetRequestInfo<string> requestInfo, CancellationToken cancellationToken)
            => await ExecuteTaskOnThreadPoolAsync(() => InternalExecuteRequestAsync(requestInfo, cancellationToken, (responseMessage) => responseMessage.GetRawContentAsync()));

        private async Task<ServiceResult<TResult>> ExecuteRequestAsync<TResult>(RequestInfoBase<TResult> requestInfo, CancellationToken cancellationToken = default)
            => await ExecuteTaskOnThreadPoolAsync(() => InternalExecuteRequestAsync(requestInfo, cancellationToken));

        private async Task<ServiceResult<TResult>> InternalExecuteRequestAsync<TResult>(RequestInfoBase<TResult> requestInfo, CancellationToken cancellationToken, Func<IFlurlResponse, Task<TResult>> customGetResponseFunc = null)
        {
            // Payload keeps the serialized request body on the call, and is null when the request
            // has no content.
            using var call = new NorratecCall
            {
                Payload = requestInfo.RequestContent?.SerializedData
            };

            var result = await SecureRunAndLogAsync(async (call, ct) => await SecureInternalExecuteRequestAsync(requestInfo, call, ct, customGetResponseFunc), call, cancellationToken);

            // Status, exception and raw text are read from the call after SecureRunAndLogAsync
            // finishes, so they are filled in even when no body was parsed. The third argument is
            // always null here.
            return new ServiceResult<TResult>(
                result,
                call.StatusCode,
                null,
                call.Exception,
                call.RawResponse);
        }

        private async Task<TResult> SecureInternalExecuteRequestAsync<TResult>(RequestInfoBase<TResult> requestInfo, NorratecCall call, CancellationToken cancellationToken, Func<IFlurlResponse, Task<TResult>> customGetResponseFunc = null)
        {
            // This default is returned when the status fails the check below, for example null for
            // a reference-type TResult.
            TResult currentResponse = default;

            await GetResponseMessageAsync(call, requestInfo, cancellationToken);

            // Raw text is read only when logging is enabled, and before the body is parsed. With
            // logging off, RawResponse in the result stays null.
            call.RawResponse = IsLoggingEnabled ? await call.Response.GetRawContentAsync() : null;

            if (call.StatusCode.IsValidResponseCode())
            {
                // With no custom reader the body is deserialized as JSON into TResult. Otherwise
                // the custom reader decides how the response becomes TResult.
                currentResponse = customGetResponseFunc == null
                    ? await call.Response.GetJsonAsync<TResult>()
                    : await customGetResponseFunc(call.Response);
            }

            return currentResponse;
        }
    }
}
