/*
 * Base for API callers that send typed GET, POST, PUT, PATCH and DELETE requests through an
 * injected IRequestHandler, but only after an internet connectivity check. Each protected
 * SendRequestAsync overload wraps its handler call in a delegate and passes it to one private
 * gate. The gate either runs that call or returns a NoConnection result without touching the
 * handler. The logger and connection helper are open to subclasses, while the handler stays
 * private, so subclasses reach it only through these overloads.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Common.Enums;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace ApiService.Core.Abstractions
{
    public abstract class RequestProcessor
    {
        protected readonly IMitarelLogger _logger;
        protected readonly IMitarelInternetConnectionHelper _internetConnectionHelper;
        private readonly IRequestHandler _requestHandler;

        protected RequestProcessor(
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper internetConnectionHelper,
            IRequestHandler requestHandler)
        {
            _logger = logger;
            _internetConnectionHelper = internetConnectionHelper;
            _requestHandler = requestHandler;
        }

        /// <summary>
        /// Only the GET overload carries a cancellation token, which is captured in the delegate
        /// and handed to the handler unchanged.
        /// </summary>
        protected async Task<ServiceResult<TResponse>> SendRequestAsync<TResponse>(
            GetRequestInfo<TResponse> requestInfo, CancellationToken cancellationToken = default) =>
            await ValidateAndSendRequestAsync(() => _requestHandler.ExecuteAsync(requestInfo, cancellationToken));

        protected async Task<ServiceResult<TResponse>> SendRequestAsync<TResponse>(
            PostRequestInfo<TResponse> requestInfo) =>
            await ValidateAndSendRequestAsync(() => _requestHandler.ExecuteAsync(requestInfo));

        protected async Task<ServiceResult<TResponse>> SendRequestAsync<TResponse>(
            PutRequestInfo<TResponse> requestInfo) =>
            await ValidateAndSendRequestAsync(() => _requestHandler.ExecuteAsync(requestInfo));

        protected async Task<ServiceResult<TResponse>> SendRequestAsync<TResponse>(
            PatchRequestInfo<TResponse> requestInfo) =>
            await ValidateAndSendRequestAsync(() => _requestHandler.ExecuteAsync(requestInfo));

        protected async Task<ServiceResult<TResponse>> SendRequestAsync<TResponse>(
            DeleteRequestInfo<TResponse> requestInfo) =>
            await ValidateAndSendRequestAsync(() => _requestHandler.ExecuteAsync(requestInfo));

        /// <summary>
        /// The call arrives as a delegate so the request starts only after HasInternet(false)
        /// returns true; with no connection the result is HttpResponseStatusCode.NoConnection with
        /// a null payload.
        /// </summary>
        private async Task<ServiceResult<TResult>> ValidateAndSendRequestAsync<TResult>(
            Func<Task<ServiceResult<TResult>>> apiCall) =>
            _internetConnectionHelper.HasInternet(false)
                ? await apiCall()
                : new ServiceResult<TResult>(HttpResponseStatusCode.NoConnection, null);
    }
}
