/*
 * Drives the app's AuthService, MemberService and OnlineOrderService through an ApiStack whose
 * handler is Backend. MemberSessionService is the session service, and TaskApiAuthenticator signs
 * requests with ApiKey. Services wires these together on one stack, so a test's services share one
 * auth manager and one fake backend. Each test seeds the auth manager with a user and tokens and
 * makes one call. It then checks the Authorization headers the server recorded in order, which
 * login or refresh paths it saw, and what tokens ended up stored.
 */
using System.Security.Cryptography;
using System.Text;
using ApiService.Common.Enums;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using AuthData = ApiService.Core.Authentication.AuthData;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using ApiService.Services;
using Newtonsoft.Json.Linq;
using Tests.ApiService.Core;

namespace Tests.ApiService.Services;

/// <summary>
/// The API's own services against a LocalHttpsServer that plays the backend: requests signed by
/// TaskApiAuthenticator, a refused call renewed by the session service and sent again.
/// </summary>
public class SessionTests
{
    private const string ApiKey = "app-key";
    private const string CurrentUser = "/api/v3/auth/member/currentUser";
    private const string Login = "/api/v3/auth/member/login";
    /// <summary>
    /// The GUIDs are new for each run. Backend accepts a refresh only on the path built from
    /// OldRefresh and always hands out NewRefresh.
    /// </summary>
    private static readonly Guid OldRefresh = Guid.NewGuid(), NewRefresh = Guid.NewGuid();

    private sealed record AppAuth(string ApiUrl, string ApiKey) : IAppAuthModel;

    /// <summary>Logs a stored member in again as the brand session services do; other users are not supported.</summary>
    private sealed class MemberSessionService(ApiStack stack, IAuthService authService)
        : TaskApiSessionServiceBase(stack.Logger, stack.Connection, stack.RequestHandler, stack.AuthManager, authService)
    {
        /// <summary>
        /// Only a TaskMember can log in again; any other user type throws
        /// ArgumentOutOfRangeException, which the failing re-login test counts in the logger. On
        /// success the new tokens are saved before true is returned, and the saved user itself is
        /// left unchanged.
        /// </summary>
        protected override async Task<bool> LoginMemberAsync(IUser loggedUser)
        {
            var member = loggedUser as TaskMember ?? throw new ArgumentOutOfRangeException(nameof(loggedUser), loggedUser.Type, "not supported");
            var result = await authService.LoginMemberAsync(new MemberLoginRequest
                { Login = member.Login, Password = member.Password, LoginType = member.LoginType, MobilePhoneCountryId = member.CountryId });
            if (result.IsSuccess)
                await _authManager.SaveAuthDataAsync(new AuthData(result.Response.AccessToken, result.Response.RefreshToken));
            return result.IsSuccess;
        }
    }

    /// <summary>
    /// The backend: a login with password "secret" and a refresh of OldRefresh give new tokens;
    /// currentUser answers the token given with 200, "expired" with 440 and any other with 401.
    /// </summary>
    private static (int, string) Backend(LocalHttpsServer.Request request, string validToken) => request.Path switch
    {
        Login when JObject.Parse(request.Body)["Password"]!.ToString() == "secret"
            => (201, $$"""{"AccessToken":"{{validToken}}","RefreshToken":"{{NewRefresh}}"}"""),
        Login => (400, """{"Message":"Wrong password"}"""),
        var path when path == $"/api/v3/auth/refreshToken/{OldRefresh}"
            => (201, $$"""{"AccessToken":"{{validToken}}","RefreshToken":"{{NewRefresh}}"}"""),
        CurrentUser when request.Header("Authorization") == $"Bearer {validToken}" => (200, """{"UserId":7,"AuthNiceName":"Ann","CardNumber":"42"}"""),
        CurrentUser when request.Header("Authorization") == "Bearer expired" => (440, "{}"),
        "/api/v3/onlineOrders/1010/cancel?sendNotification=True" when request.Method == "PATCH" => (200, "true"),
        _ => (401, "{}")
    };

    /// <summary>
    /// Both auth and appAuth are assigned inside the session-service callback, which runs during
    /// the ApiStack constructor, so they are set by the time the return statement reads them. The
    /// authenticator gets its own AppAuth with the same values, because it is created before the
    /// RequestHandler exists. validToken is the only token Backend answers with 200.
    /// </summary>
    private static (ApiStack Stack, AuthService Auth, MemberService Member) Services(string validToken = "fresh")
    {
        AuthService auth = null!;
        AppAuth appAuth = null!;
        var stack = new ApiStack(request => Backend(request, validToken), stack =>
        {
            appAuth = new AppAuth(stack.Server.ApiUrl, ApiKey);
            auth = new AuthService(stack.RequestHandler, appAuth);
            return new MemberSessionService(stack, auth);
        }, stack => [new TaskApiAuthenticator(new AppAuth(stack.Server.ApiUrl, ApiKey), stack.AuthManager)]);
        return (stack, auth, new MemberService(stack.RequestHandler, null!, appAuth));
    }

    /// <summary>
    /// Recomputes the expected ClientAppSignature as HMAC-SHA256, keyed by the UTF-8 bytes of
    /// ApiKey, over the path, a newline and the body, then Base64-encodes it.
    /// </summary>
    private static string Signature(LocalHttpsServer.Request request)
    {
        using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(ApiKey));
        return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(request.Path + "\n" + request.Body)));
    }

    [Fact]
    public async Task Login_is_signed_with_the_app_key_and_a_wrong_password_is_answered_400()
    {
        var (stack, auth, _) = Services();
        // Disposing the stack at the end of the test stops its server.
        using var _ = stack;

        var login = await auth.LoginMemberAsync(new MemberLoginRequest { Login = "ann@example.com", Password = "secret", LoginType = MemberLoginType.EmailBasedLogin });
        Assert.True(login.IsSuccess);
        Assert.Equal(("fresh", NewRefresh), (login.Response.AccessToken, login.Response.RefreshToken));
        var request = stack.Server.Requests.Single();
        Assert.Equal("POST", request.Method);
        // The login is signed with the app key and signature but carries no bearer token.
        Assert.Equal(ApiKey, request.Header("ClientAppKey"));
        Assert.Equal(Signature(request), request.Header("ClientAppSignature"));
        Assert.Null(request.Header("Authorization"));

        // Backend answers any password other than "secret" with 400, which maps to BadRequest.
        // Both login attempts reach the server.
        var wrong = await auth.LoginMemberAsync(new MemberLoginRequest { Login = "ann@example.com", Password = "guess" });
        Assert.False(wrong.IsSuccess);
        Assert.Equal(HttpResponseStatusCode.BadRequest, wrong.ResponseCode);
        Assert.Equal(2, stack.Server.Requests.Count);
    }

    [Fact]
    public async Task Unauthorized_logs_the_member_in_again_and_sends_the_call_again()
    {
        var (stack, _, member) = Services();
        using var _ = stack;
        // "stale" is not the valid token, so Backend answers the first currentUser call with 401.
        await stack.AuthManager.SaveLoggedUserAsync(new TaskMember("ann@example.com", "secret", MemberLoginType.EmailBasedLogin, 1), new AuthData("stale", OldRefresh));

        var user = await member.GetCurrentUserAsync(CancellationToken.None);

        Assert.True(user.IsSuccess);
        Assert.Equal(7, user.Response.UserId);
        // Expected sequence: currentUser with "stale" gets 401, then the login (no Authorization)
        // returns "fresh", then the retried currentUser with "fresh" gets 200.
        Assert.Equal(["Bearer stale", null, "Bearer fresh"], stack.Server.Requests.Select(request => request.Header("Authorization")));
        Assert.Equal(1, stack.Server.Count(Login));
        Assert.Equal("fresh", await stack.AuthManager.GetAccessTokenAsync());
    }

    [Fact]
    public async Task SessionTimedOut_refreshes_the_token_and_sends_the_call_again()
    {
        var (stack, _, member) = Services();
        using var _ = stack;
        // "expired" makes Backend answer 440, and this test expects that to lead to a refresh with
        // OldRefresh instead of a login.
        await stack.AuthManager.SaveLoggedUserAsync(new TaskMember("ann@example.com", "secret", MemberLoginType.EmailBasedLogin, 1), new AuthData("expired", OldRefresh));

        var user = await member.GetCurrentUserAsync(CancellationToken.None);

        Assert.True(user.IsSuccess);
        Assert.Equal(0, stack.Server.Count(Login));
        Assert.Equal(1, stack.Server.Count($"/api/v3/auth/refreshToken/{OldRefresh}"));
        Assert.Equal("Bearer fresh", stack.Server.Requests.Last().Header("Authorization"));
        // The refresh response's token, NewRefresh, replaces OldRefresh in the auth manager.
        Assert.Equal(NewRefresh, await stack.AuthManager.GetRefreshTokenAsync());
    }

    [Fact]
    public async Task A_failing_re_login_is_logged_and_the_call_ends_Unauthorized_after_three_retries()
    {
        var (stack, _, member) = Services();
        using var _ = stack;
        // AppleUser is not a TaskMember, so every re-login attempt throws in LoginMemberAsync.
        await stack.AuthManager.SaveLoggedUserAsync(new AppleUser("apple-id", "ann@example.com"), new AuthData("stale", OldRefresh));

        var user = await member.GetCurrentUserAsync(CancellationToken.None);

        Assert.False(user.IsSuccess);
        Assert.Equal(HttpResponseStatusCode.Unauthorized, user.ResponseCode);
        // Four currentUser requests: the first call plus three retries, each refused with 401.
        Assert.Equal(4, stack.Server.Count(CurrentUser));
        Assert.Equal(3, stack.Logger.Errors.OfType<ArgumentOutOfRangeException>().Count());
    }

    [Fact]
    public async Task An_unpaid_order_is_cancelled_with_a_PATCH_without_body()
    {
        var (stack, _, _) = Services();
        using var _ = stack;

        // Order 1010 maps to the path with sendNotification=True. Backend returns 200 with true
        // for it only when the method is PATCH.
        var cancelled = await new OnlineOrderService(stack.RequestHandler, new AppAuth(stack.Server.ApiUrl, ApiKey)).CancelOnlineOrderAsync(1010);

        Assert.True(cancelled.IsSuccess);
        Assert.True(cancelled.Response);
        Assert.Equal("", Assert.Single(stack.Server.Requests).Body);
    }
}
