/*
 * Drives SignWithAppleService over a real AuthService whose requests go to the local server of an
 * ApiStack. That server answers 201 with an access token and the shared refresh Guid only when the
 * request's path is the Apple member route and its Token field is "apple-token"; any other request
 * gets 400. Create wires the Apple prompt, the device's internet flag, the stack's logger and its
 * AuthManager into the service. Each test disposes the stack when it ends, then checks the
 * AuthManager and the requests the server recorded.
 */
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using ApiService.Services;
using MITAREL.Common.Abstractions.Interfaces;
using Newtonsoft.Json.Linq;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.Models;
using NORRATEC.Services;
using Tests.ApiService.Core;
using AuthData = ApiService.Core.Authentication.AuthData;

namespace Tests.NORRATEC.Services;

/// <summary>
/// Sign in with Apple through the real AuthService against a LocalHttpsServer that accepts only the
/// token "apple-token".
/// </summary>
public class SignWithAppleServiceTests
{
    /// <summary>
    /// Static, so the server's response and the assertion in the accepted-token test read the same
    /// Guid and can compare the stored refresh token exactly.
    /// </summary>
    private static readonly Guid Refresh = Guid.NewGuid();

    private sealed record AppAuth(string ApiUrl, string ApiKey) : IAppAuthModel;

    private sealed class Device(bool hasInternet) : IDeviceHelper
    {
        public bool HasInternet => hasInternet;
    }

    /// <summary>
    /// Counts its calls so the theory can prove the Apple prompt was never shown. Every call
    /// returns the same account, carrying the token given here, which is what the server checks.
    /// </summary>
    private sealed class AppleSignIn(bool isAvailable, string token) : ISignWithAppleIosService
    {
        public int Calls { get; private set; }
        public bool IsAvailable => isAvailable;
        public Task<AppleAccount> SignWithAppleAsync()
        {
            Calls++;
            return Task.FromResult(new AppleAccount("ann@example.com", "Ann", "Lee", token, "real", "apple-id"));
        }
        /// <summary>
        /// Throws, so a sign-in that queried the credential state would fail these tests.
        /// </summary>
        public Task<SignWithAppleCredentialState> GetCredentialStateAsync(string userId) => throw new NotSupportedException();
    }

    /// <summary>No session to renew here: the retry policy only reads the refresh path.</summary>
    private sealed class NoSession : ISessionService
    {
        public string RefreshTokenPath => "/api/v3/auth/refreshToken";
        public Task<bool> HandleSessionExpiredAsync() => Task.FromResult(false);
        public Task<bool> HandleUnauthorizedAsync() => Task.FromResult(false);
    }

    private static (ApiStack, SignWithAppleService) Create(AppleSignIn appleSignIn, bool hasInternet = true)
    {
        // The interpolated body puts the Guid in as text. For example, the token "forged" matches
        // the path but not the token check, so the server answers 400 with its message.
        var stack = new ApiStack(request => request.Path == "/api/v3/auth/member/apple" && JObject.Parse(request.Body)["Token"]!.ToString() == "apple-token"
                ? (201, $$"""{"AccessToken":"fresh","RefreshToken":"{{Refresh}}"}""")
                : (400, """{"Message":"Invalid token"}"""),
            _ => new NoSession());
        // Given the stack's handler and the server's URL, so AuthService's calls reach the local
        // server.
        var authService = new AuthService(stack.RequestHandler, new AppAuth(stack.Server.ApiUrl, "key"));
        // The service shares the stack's AuthManager, which lets the tests read back what the
        // service saved.
        return (stack, new SignWithAppleService(authService, stack.Logger, stack.AuthManager, new Device(hasInternet), appleSignIn));
    }

    [Fact]
    public async Task An_accepted_apple_token_saves_the_apple_user_with_the_backend_tokens()
    {
        var (stack, service) = Create(new AppleSignIn(true, "apple-token"));
        using var _ = stack;

        Assert.True(await service.SignWithAppleAsync());

        var user = Assert.IsType<AppleUser>(await stack.AuthManager.GetLoggedUserAsync());
        Assert.Equal(("apple-id", "ann@example.com"), (user.AppleUserId, user.Email));
        // Both tokens come from the server's body and not from the Apple token.
        Assert.Equal(new AuthData("fresh", Refresh), await stack.AuthManager.GetAuthDataAsync());
    }

    [Fact]
    public async Task A_refused_token_saves_nothing()
    {
        var (stack, service) = Create(new AppleSignIn(true, "forged"));
        using var _ = stack;

        Assert.False(await service.SignWithAppleAsync());

        Assert.Null(await stack.AuthManager.GetLoggedUserAsync());
        // Exactly one request reached the server: the 400 was not retried, and NoSession reports
        // no session to renew.
        Assert.Single(stack.Server.Requests);
    }

    /// <summary>
    /// One row has Apple sign-in unavailable while online, the other has it available while
    /// offline.
    /// </summary>
    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public async Task Without_apple_sign_in_or_internet_apple_is_not_asked(bool isAvailable, bool hasInternet)
    {
        var appleSignIn = new AppleSignIn(isAvailable, "apple-token");
        var (stack, service) = Create(appleSignIn, hasInternet);
        using var _ = stack;

        Assert.False(await service.SignWithAppleAsync());

        Assert.Equal(0, appleSignIn.Calls);
        // Without either one, nothing is sent to the backend.
        Assert.Empty(stack.Server.Requests);
    }
}
