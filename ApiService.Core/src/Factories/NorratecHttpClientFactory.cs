/*
 * Builds the HttpClient and message-handler chain that Flurl uses. Each client gets the request
 * timeout from the app settings. Its inner handler is the platform-native handler from the
 * provider, wrapped in a handler that runs every send through a retry policy. The policy is
 * fetched once, when the factory is built, and shared by all handlers this factory creates.
 */
using ApiService.Core.Handlers;
using ApiService.Core.Interfaces;
using Flurl.Http.Configuration;
using NORRATEC.Interfaces;
using Polly;
using System.Net.Http;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace ApiService.Core.Factories
{
    public class NorratecHttpClientFactory : DefaultFlurlClientFactory
    {
        private readonly IAppInstanceSettings _appInstanceSettings;
        private readonly INativeMessageHandlerProvider _nativeMessageHandlerProvider;
        private readonly IAsyncPolicy<HttpResponseMessage> _retryPolicy;
        private readonly IMitarelLogger _logger;

        public NorratecHttpClientFactory(IAppInstanceSettings appInstanceSettings, INativeMessageHandlerProvider nativeMessageHandlerProvider, IRetryPolicyFactory retryPolicyFactory, IMitarelLogger logger)
        {
            _appInstanceSettings = appInstanceSettings;
            _nativeMessageHandlerProvider = nativeMessageHandlerProvider;
            _logger = logger;
            // The policy is resolved once here, not per handler, so every inner handler from this
            // factory reuses the same policy instance.
            _retryPolicy = retryPolicyFactory.GetRetryPolicy();
        }

        public override HttpClient CreateHttpClient(HttpMessageHandler handler)
        {
            // HttpClient.Timeout covers the whole send through the handler chain, so all retry
            // attempts together must finish within this one timeout.
            return new HttpClient(handler)
            {
                Timeout = _appInstanceSettings.RequestHandlerTimeout
            };
        }

        public override HttpMessageHandler CreateInnerHandler()
        {
            // The retry handler sits outside the native handler, so each retry sends the request
            // again through the same native handler.
            return new NorratecMessageHandler(GetMessageHandler(), _retryPolicy);
        }

        private HttpMessageHandler GetMessageHandler()
        {
            var handler = GetMessageHandlerCore();

            // The concrete native handler type is logged each time an inner handler is built.
            _logger.Information($@"Used Message Handler => {handler.GetType().Name}");

            return handler;
        }

        private HttpMessageHandler GetMessageHandlerCore()
        {
            return _nativeMessageHandlerProvider.CreateMessageHandler();
        }
    }
}
