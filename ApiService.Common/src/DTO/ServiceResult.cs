/*
 * Carries a typed service response together with its status code, raw body and any exception, and
 * works out success once when it is constructed.
 */
using System;
using ApiService.Common.Enums;
using ApiService.Common.Extensions;

namespace ApiService.Common.DTO
{
    public class ServiceResult<T> : IServiceResult
    {
        public T Response { get; }
        public string RawResponse { get; }
        public HttpResponseStatusCode ResponseCode { get; }

        [Obsolete("No longer in use")]
        public string Message { get; }

        public Exception Exception { get; }
        public bool IsSuccess { get; }

        /// <summary>
        /// Failure constructor: Response is left at default, so for reference and nullable payload
        /// types IsSuccess comes out false.
        /// </summary>
        public ServiceResult(HttpResponseStatusCode responseCode = HttpResponseStatusCode.NeverCalled, Exception exception = null, string rawResponse = null)
            : this(default, responseCode, null, exception, rawResponse) { }

        public ServiceResult(T response = default, HttpResponseStatusCode responseCode = HttpResponseStatusCode.NeverCalled, string message = null, Exception exception = null, string rawResponse = null)
        {
            Response = response;
            ResponseCode = responseCode;
            Message = message;
            Exception = exception;
            RawResponse = rawResponse;

            // Success needs no exception, a 2xx code and a non-null Response; for example, code
            // 404 or a null body each give false.
            IsSuccess = Exception == null && ResponseCode.IsValidResponseCode() && Response != null;
        }
    }
}
