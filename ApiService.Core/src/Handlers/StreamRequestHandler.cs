/*
 * Downloads resources in two ways. GetAsync streams any http or https URL into an in-memory
 * MitarelDownloadResult. GetFileAsync runs a GET request and wraps the response bytes in a
 * NorratecFileResult inside a ServiceResult. Like the typed request handler, each public method
 * runs on the thread pool and passes a NorratecCall through the base class's SecureRunAndLogAsync.
 * GetAsync sends its own request through a client from the client provider, while GetFileAsync
 * relies on the base GetResponseMessageAsync to send the request and fill the call.
 */
using ApiService.Common.DTO;
using ApiService.Common.Enums;
using ApiService.Common.Extensions;
using ApiService.Common.Interfaces;
using ApiService.Core.Abstractions;
using ApiService.Core.Abstractions.Interfaces;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using Flurl;
using Flurl.Http;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Logging.Abstractions.Interfaces;
using static MITAREL.Agnostics.Abstractions.AsyncStatics;

namespace ApiService.Core.Handlers
{
    [SuppressMessage("Style", "IDE0060")]
    public class StreamRequestHandler : RequestHandlerBase, IStreamRequestHandler
    {
        public StreamRequestHandler(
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

        public async Task<IMitarelDownloadResult> GetAsync(Uri url, CancellationToken cancellationToken)
        {
            // The System.Uri overload converts the URL to Flurl's Url and then follows the same
            // path.
            return await GetAsync(new Url(url), cancellationToken);
        }

        public async Task<IMitarelDownloadResult> GetAsync(Url url, CancellationToken cancellationToken)
        {
            return await ExecuteTaskOnThreadPoolAsync(() => InternalGetAsync(url, cancellationToken));
        }

        public async Task<ServiceResult<NorratecFileResult>> GetFileAsync(GetRequestInfo<NorratecFileResult> requestInfo, CancellationToken cancellationToken = default)
        {
            return await ExecuteTaskOnThreadPoolAsync(() => InternalGetFileAsync(requestInfo, cancellationToken));
        }

        /// <summary>
        /// T only types the request info. The result is always a file result built from raw bytes,
        /// so the body is never parsed as T.
        /// </summary>
        private async Task<ServiceResult<NorratecFileResult>> InternalGetFileAsync<T>(RequestInfoBase<T> requestInfo, CancellationToken cancellationToken)
        {
            using var call = new NorratecCall();

            var result = await SecureRunAndLogAsync(async (call, ct) => await SecureInternalExecuteRequestAsync(requestInfo, call, ct), call, cancellationToken);

            // Status, exception and raw text come from the call after the run. The third argument
            // is always null, as in the typed handler.
            return new ServiceResult<NorratecFileResult>(
                result,
                call.StatusCode,
                null,
                call.Exception,
                call.RawResponse);
        }

        private async Task<NorratecFileResult> SecureInternalExecuteRequestAsync<T>(RequestInfoBase<T> requestInfo, NorratecCall call, CancellationToken cancellationToken)
        {
            await GetResponseMessageAsync(call, requestInfo, cancellationToken);

            // For a status that IsValidResponseCode rejects, the body is never read and the file
            // result is null.
            if (!call.StatusCode.IsValidResponseCode())
            {
                return null;
            }

            return new NorratecFileResult(await call.Response.GetBytesAsync());
        }

        private async Task<IMitarelDownloadResult> InternalGetAsync(Url url, CancellationToken cancellationToken)
        {
            if (url.Scheme != Uri.UriSchemeHttps && url.Scheme != Uri.UriSchemeHttp)
            {
                throw new ArgumentException(@"Invalid schema", nameof(url));
            }

            // The call is disposed when this method returns, which is after SecureGetAsync has
            // copied the whole body into memory.
            using var call = new NorratecCall();

            return await SecureRunAndLogAsync(async (call, ct) => await SecureGetAsync(url, call, ct), call, cancellationToken);
        }

        private async Task<IMitarelDownloadResult> SecureGetAsync(Url url, NorratecCall call, CancellationToken cancellationToken)
        {
            // With ResponseHeadersRead, the send completes once the headers arrive, so the body is
            // read below as a stream rather than buffered first by HttpClient.
            call.Response = await (_clientProvider.Get(url).Request(url).GetAsync(completionOption: HttpCompletionOption.ResponseHeadersRead, cancellationToken: cancellationToken));

            // This copies the entire body into memory before returning. The status is not checked
            // first, so an error response's body is copied as well.
            var result = await MitarelDownloadResult.FromUrlStreamAsync(url,
                                                                    () => call.Response.GetStreamAsync());

            // When Response is null, the recorded status becomes Unknown instead of throwing.
            call.StatusCode = (HttpResponseStatusCode?)call.Response?.StatusCode ?? HttpResponseStatusCode.Unknown;

            return result;
        }
    }
}
