/*
 * Describes a service call's outcome without its typed payload, so results of any payload type
 * share one shape.
 */
using System;
using ApiService.Common.Enums;

namespace ApiService.Common.DTO
{
    public interface IServiceResult
    {
        string RawResponse { get; }
        HttpResponseStatusCode ResponseCode { get; }

        [Obsolete("No longer in use")]
        string Message { get; }

        Exception Exception { get; }
        bool IsSuccess { get; }
    }
}
