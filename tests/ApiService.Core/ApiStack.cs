/*
 * Assembles the app's API client for tests around a LocalHttpsServer. The constructor starts the
 * server and builds the RequestHandler with the given authenticators. It then asks the caller for
 * the session service, which the retry policy factory needs, so that callback runs after
 * RequestHandler exists and can use it. The nested logger, connection and auth manager are shared
 * by the services built on one stack, so tests read logged errors, switch connectivity and inspect
 * stored tokens through them. Disposing the stack stops the server.
 */
using System.Collections.Concurrent;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.Core.Configuration;
using ApiService.Core.Factories;
using ApiService.Core.Handlers;
using ApiService.Core.Interfaces;
using Flurl.Http.Configuration;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using MITAREL.Core.Utilities;
using MITAREL.Logging.Abstractions;
using MITAREL.Logging.Abstractions.Interfaces;
using Newtonsoft.Json;
using NORRATEC.Interfaces;

namespace Tests.ApiService.Core;

/// <summary>
/// The API client as the app's containers put it together (ApiServiceCoreModule, FlurlConfigurator),
/// pointed at a LocalHttpsServer: Flurl clients built by NorratecHttpClientFactory with the retry
/// policy over the given session service, and the RequestHandler with the given authenticators.
/// </summary>
public sealed class ApiStack : IDisposable
{
    /// <summary>
    /// Created first, because the handler provider and the client fetched at the end of the
    /// constructor both need its certificate and URL.
    /// </summary>
    public LocalHttpsServer Server { get; }
    /// <summary>
    /// The same instance goes to the RequestHandler, the retry policy and the client factory, so
    /// Errors collects exceptions logged by any of them.
    /// </summary>
    public TestLogger Logger { get; } = new();
    public TestConnection Connection { get; } = new();
    public MemoryAuthManager AuthManager { get; } = new();
    /// <summary>
    /// Assigned before the session-service callback runs, so that callback can build services on
    /// it. It is still null while the authenticators callback runs.
    /// </summary>
    public RequestHandler RequestHandler { get; }
    /// <summary>
    /// Assigned before the client factory is built, because the retry policy factory takes it.
    /// </summary>
    public ISessionService SessionService { get; }

    /// <summary>
    /// The handler answers every request the server receives. The sessionService and authenticators
    /// callbacks get the half-built stack. Authenticators are created before RequestHandler is set,
    /// so they may use only Server and the initialized properties. Passing no authenticators gives
    /// an empty array.
    /// </summary>
    public ApiStack(Func<LocalHttpsServer.Request, (int, string)> handler,
        Func<ApiStack, ISessionService> sessionService, Func<ApiStack, IAuthenticator[]>? authenticators = null)
    {
        Server = new LocalHttpsServer(handler);
        var settings = new TestSettings();
        var cachingStrategy = new NorratecFlurlClientCachingStrategyProvider();
        var clientCache = new FlurlClientCache();
        var clientProvider = new NorratecFlurlClientProvider(cachingStrategy, clientCache);
        RequestHandler = new RequestHandler(new AsyncHelper(Logger), new NorratecSslCertificateErrorHandler(), Logger,
            new LoggingConfiguration(new ForcedLogging()), clientProvider, authenticators?.Invoke(this) ?? []);
        SessionService = sessionService(this);
        // The handler provider makes the clients accept this server's self-signed certificate.
        var clientFactory = new NorratecHttpClientFactory(settings, new TrustingHandlerProvider(Server),
            new RetryPolicyFactory(SessionService, Logger, AuthManager), Logger);
        // Must run before the client is fetched below, so that the client for the server gets the
        // app's default configuration.
        clientCache.WithDefaults(new FlurlConfigurator(clientFactory, cachingStrategy, settings).DefaultClientConfiguration);

        // The client for the server is built now, with the JSON settings FlurlConfigurator.Configure
        // makes the default at start; the global default is put back for the other tests.
        var previous = JsonConvert.DefaultSettings;
        JsonConvert.DefaultSettings = () => JsonExtensions.Settings;
        // The finally block restores the previous global setting even if building the client
        // throws.
        try { clientProvider.Get(Server.ApiUrl); }
        finally { JsonConvert.DefaultSettings = previous; }
    }

    /// <summary>
    /// Only the server is disposed; it stops listening and releases its certificate.
    /// </summary>
    public void Dispose() => Server.Dispose();

    /// <summary>
    /// Keeps only the exceptions passed to Error, in a thread-safe bag; messages and the other
    /// levels are dropped.
    /// </summary>
    public sealed class TestLogger : IMitarelLogger
    {
        public ConcurrentBag<Exception> Errors { get; } = new();
        public void Error(Exception exception, string? message = null) => Errors.Add(exception);
        public void Warning(string message) { }
        public void Information(string message) { }
        public void Debug(string message) { }
    }

    public sealed class TestConnection : IMitarelInternetConnectionHelper
    {
        /// <summary>
        /// Defaults to online. Setting it false makes HasInternet return false whatever
        /// notifyLackOfInternet is; BaseServiceTests relies on this for its NoConnection check.
        /// </summary>
        public bool Online { get; set; } = true;
        public bool HasInternet(bool notifyLackOfInternet) => Online;
    }

    /// <summary>Keeps the signed-in user and tokens in memory, as the app's secure storage does on a phone.</summary>
    public sealed class MemoryAuthManager : IAuthManager
    {
        private IUser? _user;
        private AuthData _authData;

        /// <summary>
        /// Expects a user to have been saved. After ClearLoggedUser, or before any save, _user is
        /// null, so GetLoggedUserTypeAsync cannot read Type.
        /// </summary>
        public Task<IUser> GetLoggedUserAsync() => Task.FromResult(_user!);
        public Task<UserType> GetLoggedUserTypeAsync() => Task.FromResult(_user!.Type);
        public Task<AuthData> GetAuthDataAsync() => Task.FromResult(_authData);
        public Task SaveLoggedUserAsync(IUser user, AuthData authData) { _user = user; _authData = authData; return Task.CompletedTask; }
        public Task<string> GetAccessTokenAsync() => Task.FromResult(_authData.AccessToken);
        public Task<Guid> GetRefreshTokenAsync() => Task.FromResult(_authData.RefreshToken);
        public Task SaveAuthDataAsync(AuthData authData) { _authData = authData; return Task.CompletedTask; }
        /// <summary>
        /// Clears both the user and the tokens, whereas ClearLoggedUserTokens keeps the user.
        /// </summary>
        public void ClearLoggedUser() { _user = null; _authData = default; }
        public void ClearLoggedUserTokens() => _authData = default;
    }

    private sealed class TestSettings : IAppInstanceSettings
    {
        public TimeSpan RequestHandlerTimeout => TimeSpan.FromSeconds(20);
        public bool IsFirebaseAnalyticsInitialized { get; set; }
        public bool IsFacebookAnalyticsInitialized { get; set; }
    }

    private sealed class ForcedLogging : IForcedLoggingConfig
    {
        public bool ForceLogging => true;
    }

    /// <summary>The platform handler, trusting only the test server's own certificate.</summary>
    private sealed class TrustingHandlerProvider(LocalHttpsServer server) : INativeMessageHandlerProvider
    {
        /// <summary>
        /// Each call returns a new handler. Its callback accepts a certificate only when its
        /// thumbprint equals the server's; a missing certificate yields null, which does not match.
        /// </summary>
        public HttpMessageHandler CreateMessageHandler() => new HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = (_, certificate, _, _) => certificate?.Thumbprint == server.Certificate.Thumbprint
        };
    }
}
