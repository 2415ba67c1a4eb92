/*
 * Checks how a session service recovers an expired or unauthorized session: it tries a token
 * refresh over HTTP first, then falls back to a member login. Each test builds its own ApiStack
 * and session through Create, stores a user with chosen tokens in the stack's AuthManager, and
 * calls HandleSessionExpiredAsync or HandleUnauthorizedAsync. It then inspects the stored auth
 * data, the logins the session recorded and the requests the server received.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Users;
using ApiService.Interfaces;
using ApiService.Services;
using NORRATEC.Core.Services;
using Tests.ApiService.Core;
using AuthData = ApiService.Core.Authentication.AuthData;

namespace Tests.NORRATEC.Core;

/// <summary>
/// NORRATEC.Core's SessionService with the real AuthService against a LocalHttpsServer whose
/// refresh endpoint renews only Known; the member login is the test's own and is counted.
/// </summary>
public class SessionServiceTests
{
    /// <summary>
    /// Both are generated once per test run and compared by value: Known is the only refresh token
    /// the server renews, and Renewed is the refresh token it sends back.
    /// </summary>
    private static readonly Guid Known = Guid.NewGuid(), Renewed = Guid.NewGuid();

    /// <summary>
    /// Supplies the server URL and a key to the AuthService built in Create.
    /// </summary>
    private sealed record AppAuth(string ApiUrl, string ApiKey) : IAppAuthModel;

    /// <summary>
    /// Replaces the member login with one that stays off the network and returns the result chosen
    /// in the constructor.
    /// </summary>
    private sealed class TestSessionService(ApiStack stack, IAuthService authService, bool loginSucceeds)
        : SessionService(stack.Logger, stack.Connection, stack.RequestHandler, authService, stack.AuthManager)
    {
        public List<(IUser User, string? AccessToken)> Logins { get; } = new();

        protected override async Task<bool> LoginMemberAsync(IUser loggedUser)
        {
            // The lock guards the list, because the last test runs several handlers at once. The
            // access token is read at login time, so a test can tell whether the old tokens were
            // cleared before the login ran.
            lock (Logins)
                Logins.Add((loggedUser, _authManager.GetAccessTokenAsync().Result));
            // Keeps each login in flight long enough for the concurrent calls in the last test to
            // overlap it.
            await Task.Delay(100);
            return loginSucceeds;
        }
    }

    /// <summary>A refresh of Known gives new tokens; any other refresh is answered 440.</summary>
    private static (ApiStack, TestSessionService) Create(bool loginSucceeds = true)
    {
        // Assigned inside the second lambda, which receives the built stack and creates the
        // session with the stack's own logger, connection, request handler and auth manager.
        TestSessionService session = null!;
        // The raw string uses $$, so single braces stay literal JSON and only {{Renewed}} is
        // interpolated.
        var stack = new ApiStack(request => request.Path == $"/api/v3/auth/refreshToken/{Known}"
                ? (201, $$"""{"AccessToken":"fresh","RefreshToken":"{{Renewed}}"}""")
                : (440, "{}"),
            stack => session = new TestSessionService(stack, new AuthService(stack.RequestHandler, new AppAuth(stack.Server.ApiUrl, "key")), loginSucceeds));
        return (stack, session);
    }

    [Fact]
    public async Task An_expired_session_is_renewed_with_the_refresh_token()
    {
        var (stack, session) = Create();
        using var _ = stack;
        // The stored refresh token is Known, so the server answers the refresh with 201.
        await stack.AuthManager.SaveLoggedUserAsync(new AppleUser("apple-id", "ann@example.com"), new AuthData("expired", Known));

        Assert.True(await session.HandleSessionExpiredAsync());

        Assert.Equal(new AuthData("fresh", Renewed), await stack.AuthManager.GetAuthDataAsync());
        // A successful refresh needs no member login.
        Assert.Empty(session.Logins);
        // The exposed path is the endpoint without the trailing refresh token segment.
        Assert.Equal("/api/v3/auth/refreshToken", session.RefreshTokenPath);
    }

    [Fact]
    public async Task A_refused_refresh_logs_the_stored_user_in_without_the_old_tokens()
    {
        var (stack, session) = Create(loginSucceeds: false);
        using var _ = stack;
        // A fresh random refresh token is not Known, so the server refuses the refresh with 440.
        await stack.AuthManager.SaveLoggedUserAsync(new AppleUser("apple-id", "ann@example.com"), new AuthData("expired", Guid.NewGuid()));

        // False comes from the login, which this session was built to fail.
        Assert.False(await session.HandleSessionExpiredAsync());

        var login = Assert.Single(session.Logins);
        Assert.Equal("apple-id", Assert.IsType<AppleUser>(login.User).AppleUserId);
        // A null token at login time shows the expired tokens were removed before the login ran.
        Assert.Null(login.AccessToken);
        // The refresh path is left out of the retry policy, so the 440 is not handled again.
        Assert.Single(stack.Server.Requests);
    }

    [Fact]
    public async Task Without_a_refresh_token_or_internet_nothing_is_tried()
    {
        var (stack, session) = Create();
        using var _ = stack;
        await stack.AuthManager.SaveLoggedUserAsync(new AppleUser("apple-id", "ann@example.com"), new AuthData("expired", Guid.Empty));

        Assert.False(await session.HandleSessionExpiredAsync());

        // Second case: the device is offline, and the unauthorized handler also returns false.
        stack.Connection.Online = false;
        Assert.False(await session.HandleUnauthorizedAsync());
        Assert.Empty(session.Logins);
        // Neither case reached the server.
        Assert.Empty(stack.Server.Requests);
    }

    [Fact]
    public async Task Concurrent_unauthorized_calls_share_one_login_and_a_later_call_starts_another()
    {
        var (stack, session) = Create();
        using var _ = stack;
        await stack.AuthManager.SaveLoggedUserAsync(new AppleUser("apple-id", "ann@example.com"), new AuthData("stale", Known));

        // Three calls are started together while the first login is still delayed.
        var results = await Task.WhenAll(session.HandleUnauthorizedAsync(), session.HandleUnauthorizedAsync(), session.HandleUnauthorizedAsync());

        Assert.All(results, Assert.True);
        // All three calls share one login and its result.
        Assert.Single(session.Logins);

        // The first login has finished, so this call starts a new one: sharing covers only calls
        // that overlap.
        Assert.True(await session.HandleUnauthorizedAsync());
        Assert.Equal(2, session.Logins.Count);
    }
}
