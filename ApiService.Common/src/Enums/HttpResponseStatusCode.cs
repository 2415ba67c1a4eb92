namespace ApiService.Common.Enums
{
    /// <summary>
    /// The HTTP status of an API call (the value is the HTTP code), plus the outcomes of a call that got no
    /// HTTP answer, kept outside the 1xx-5xx range.
    /// </summary>
    public enum HttpResponseStatusCode
    {
        NeverCalled = 0,
        Unknown = -1,
        NoConnection = -2,
        OperationCanceled = -3,
        Success = 200,
        Created = 201,
        BadRequest = 400,
        Unauthorized = 401,
        NotFound = 404,
        RequestTimeout = 408,
        SessionTimedOut = 440
    }
}
