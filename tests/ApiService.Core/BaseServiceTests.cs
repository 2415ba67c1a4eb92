/*
 * Tests BaseService end to end against a LocalHttpsServer. SampleService exposes the protected
 * SendRequestAsync and SecureRunAsync, and the fake backend answers /api/sample with JSON and any
 * other path with 404. The tests check that an enum is read from its name, that status codes map
 * to results, that an exception is logged and gives the default, and that an offline connection
 * stops a call before it reaches the server.
 */
using ApiService.Common.DTO;
using ApiService.Common.Enums;
using ApiService.Core.Abstractions;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Enums;
using Flurl;

namespace Tests.ApiService.Core;

public class BaseServiceTests
{
    public sealed class Sample
    {
        public string Name { get; set; } = "";
        public MemberLoginType LoginType { get; set; }
    }

    private sealed class SampleService(ApiStack stack)
        : BaseService(stack.Logger, stack.Connection, stack.RequestHandler)
    {
        public Task<ServiceResult<Sample>> GetAsync(string path)
            => SendRequestAsync(new GetRequestInfo<Sample>(new Url(stack.Server.ApiUrl).AppendPathSegment(path)));

        /// <summary>
        /// Wraps the protected SecureRunAsync so tests can pass their own call and default.
        /// </summary>
        public Task<T> RunAsync<T>(Func<Task<T>> call, T defaultResult) => SecureRunAsync(call, defaultResult);
    }

    /// <summary>No call here is refused, so the session is never renewed.</summary>
    private sealed class UnusedSessionService(ApiStack stack)
        : SessionServiceBase(stack.Logger, stack.Connection, stack.RequestHandler, stack.AuthManager)
    {
        protected override string GetRefreshTokenPath() => "/api/refreshToken";
        protected override Task<bool> LoginMemberAsync(IUser loggedUser) => throw new NotSupportedException();
        protected override Task<(string accessToken, Guid refreshToken)> RefreshTokenAsync(Guid refreshToken) => throw new NotSupportedException();
    }

    /// <summary>
    /// Each test builds its own stack, so every test has its own server on its own port and starts
    /// with an empty request list.
    /// </summary>
    private static ApiStack Stack() => new(request => request.Path switch
    {
        "/api/sample" => (200, """{"Name":"Ann","LoginType":"EmailBasedLogin"}"""),
        _ => (404, """{"Message":"Not found"}""")
    }, stack => new UnusedSessionService(stack));

    [Fact]
    public async Task A_call_goes_through_Flurl_and_its_JSON_answer_is_read()
    {
        using var stack = Stack();

        var result = await new SampleService(stack).GetAsync("sample");

        Assert.True(result.IsSuccess);
        Assert.Equal(HttpResponseStatusCode.Success, result.ResponseCode);
        Assert.Equal("Ann", result.Response.Name);
        Assert.Equal(MemberLoginType.EmailBasedLogin, result.Response.LoginType);
        // Assert.Single checks that exactly one request reached the server, then returns it for
        // the method check.
        Assert.Equal("GET", Assert.Single(stack.Server.Requests).Method);
        // The Accept header comes from the client the stack configured, not from SampleService.
        Assert.Equal("application/json", stack.Server.Requests.Single().Header("Accept"));
    }

    [Fact]
    public async Task A_failing_call_gives_its_status_and_SecureRunAsync_logs_failures_and_gives_the_default()
    {
        using var stack = Stack();
        var service = new SampleService(stack);

        var missing = await service.GetAsync("missing");
        Assert.False(missing.IsSuccess);
        Assert.Equal(HttpResponseStatusCode.NotFound, missing.ResponseCode);
        Assert.Null(missing.Response);
        Assert.Contains("Not found", missing.RawResponse);

        var failure = new InvalidOperationException("broken");
        // The thrown exception is caught by SecureRunAsync, logged to stack.Logger, and replaced
        // by the default.
        Assert.Equal("default", await service.RunAsync<string>(() => throw failure, "default"));
        Assert.Contains(failure, stack.Logger.Errors);

        // From here on, calls must not reach the server. The later Assert.Single counts only the
        // earlier "missing" request.
        stack.Connection.Online = false;
        Assert.Equal(HttpResponseStatusCode.NoConnection, (await service.GetAsync("sample")).ResponseCode);
        // The offline result has no usable Response, so reading Name fails inside the call and
        // SecureRunAsync returns "default".
        Assert.Equal("default", await service.RunAsync(async () => (await service.GetAsync("sample")).Response.Name, "default"));
        Assert.Single(stack.Server.Requests);
    }
}
