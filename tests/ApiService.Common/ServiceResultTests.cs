/*
 * Checks when a ServiceResult counts as a success and what its Map extension carries over. Each
 * case starts from a result that would succeed and changes one input. Map is expected to convert
 * the response through the given function and keep the code and the raw response.
 */
using ApiService.Common.DTO;
using ApiService.Common.Enums;
using ApiService.Common.Extensions;

namespace Tests.ApiService.Common;

public class ServiceResultTests
{
    /// <summary>
    /// Among these codes, only Success and Created pass. The body is always "body", so only the
    /// code decides the outcome.
    /// </summary>
    [Theory]
    [InlineData(HttpResponseStatusCode.Success, true)]
    [InlineData(HttpResponseStatusCode.Created, true)]
    [InlineData(HttpResponseStatusCode.NeverCalled, false)]
    [InlineData(HttpResponseStatusCode.NoConnection, false)]
    [InlineData(HttpResponseStatusCode.Unauthorized, false)]
    [InlineData(HttpResponseStatusCode.SessionTimedOut, false)]
    public void Success_needs_a_2xx_code(HttpResponseStatusCode code, bool success)
    {
        Assert.Equal(success, new ServiceResult<string>("body", code).IsSuccess);
    }

    [Fact]
    public void Success_needs_a_response_and_no_exception()
    {
        // A null response fails even with Success, and so does a set exception.
        Assert.False(new ServiceResult<string>(null, HttpResponseStatusCode.Success).IsSuccess);
        Assert.False(new ServiceResult<string>("body", HttpResponseStatusCode.Success, exception: new Exception()).IsSuccess);
    }

    [Fact]
    public void Map_keeps_the_outcome_and_converts_the_response()
    {
        var mapped = new ServiceResult<int>(3, HttpResponseStatusCode.Created, rawResponse: "3").Map(n => $"n{n}");

        Assert.Equal("n3", mapped.Response);
        Assert.Equal(HttpResponseStatusCode.Created, mapped.ResponseCode);
        Assert.Equal("3", mapped.RawResponse);
        // Map called without a converter is expected to give a result that is not a success, even
        // with Created.
        Assert.False(new ServiceResult<int>(3, HttpResponseStatusCode.Created).Map<string>().IsSuccess);
    }
}
