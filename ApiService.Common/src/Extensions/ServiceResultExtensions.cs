/*
 * Converts results between payload types while carrying status, message, exception and raw
 * response over, and offers a way to turn a failed result into an exception.
 */
using System;
using System.Runtime.CompilerServices;
using ApiService.Common.DTO;

namespace ApiService.Common.Extensions
{
    public static class ServiceResultExtensions
    {
        public static ServiceResult<TOut> Map<TIn, TOut>(this ServiceResult<TIn> result, Func<TIn, TOut> map = null)
        {
            // Without a map the new Response is default, so for reference types the mapped result
            // reports failure even when the source succeeded.
            return new ServiceResult<TOut>(map is null ? default : map(result.Response), result.ResponseCode, result.Message, result.Exception, result.RawResponse);
        }

        public static ServiceResult<TOut> Map<TOut>(this IServiceResult result)
        {
            return new ServiceResult<TOut>(default, result.ResponseCode, result.Message, result.Exception, result.RawResponse);
        }

        [Obsolete("We should not control the flow of the application by throwing exceptions", false)]
        public static void ThrowIfFailed<T>(this ServiceResult<T> result, [CallerMemberName] string member = null)
        {
            // Rethrows a stored exception, or throws a new one naming the calling member, which
            // CallerMemberName fills in, when Response is null.
            if (result.IsSuccess)
                return;

            if (result.Exception != null)
                throw result.Exception;

            if (result.Response is null)
                throw new Exception($"{member}: {result.ResponseCode} {result.Message}");
        }
    }
}
