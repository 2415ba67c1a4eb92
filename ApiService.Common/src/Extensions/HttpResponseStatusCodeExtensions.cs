/*
 * Treats a status code as valid when its numeric value is in the 2xx range, so 204 passes and 300
 * fails.
 */
using ApiService.Common.Enums;

namespace ApiService.Common.Extensions
{
    public static class HttpResponseStatusCodeExtensions
    {

        public static bool IsValidResponseCode(this HttpResponseStatusCode statusCode)
        {
            var code = (int)statusCode;
            return code >= 200 && code <= 299;
        }
    }
}
