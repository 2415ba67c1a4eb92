/*
 * Sets up global Flurl HTTP and Newtonsoft JSON behaviour. Configure makes the shared JSON
 * settings the Newtonsoft default and registers DefaultClientConfiguration as the default setup
 * for Flurl clients. It also installs a caching strategy that picks a client from each request.
 * Each client built that way serialises with those JSON settings, uses the app's request timeout
 * and is created through the injected client factory.
 */
using ApiService.Core.Abstractions.Interfaces;
using Flurl.Http;
using Flurl.Http.Configuration;
using Flurl.Http.Newtonsoft;
using NORRATEC.Interfaces;
using Newtonsoft.Json;
using MITAREL.Core.Extensions;
using MITAREL.DependencyInjection.Abstractions.Enums;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace ApiService.Core.Configuration
{
    public class FlurlConfigurator : IConfigurator
    {
        private readonly IFlurlClientFactory _flurlClientFactory;
        private readonly IFlurlClientCachingStrategyProvider _flurlClientCachingStrategyProvider;
        private readonly IAppInstanceSettings _appInstanceSettings;

        public ConfigurationPriority Priority { get; } = ConfigurationPriority.Default;

        public FlurlConfigurator(IFlurlClientFactory flurlClientFactory, IFlurlClientCachingStrategyProvider flurlClientCachingStrategyProvider, IAppInstanceSettings appInstanceSettings)
        {
            _flurlClientFactory = flurlClientFactory;
            _flurlClientCachingStrategyProvider = flurlClientCachingStrategyProvider;
            _appInstanceSettings = appInstanceSettings;
        }
        
        public void Configure()
        {
            // This must come first, because DefaultClientConfiguration calls
            // JsonConvert.DefaultSettings(). That delegate is null until it is assigned here, so
            // any client built earlier would fail.
            JsonConvert.DefaultSettings = () => JsonExtensions.Settings;
            
            FlurlHttp.Clients.WithDefaults(DefaultClientConfiguration);

            // Client selection is delegated per request to the injected provider, which decides
            // which cached client a request reuses.
            FlurlHttp.UseClientCachingStrategy(_flurlClientCachingStrategyProvider.FromRequest);
        }

        public void DefaultClientConfiguration(IFlurlClientBuilder builder)
        {
            builder.WithSettings(settings =>
            {
                // A fresh serializer is built from the current default settings, so clients use
                // the same JSON rules as JsonConvert elsewhere in the app.
                settings.JsonSerializer = new NewtonsoftJsonSerializer(JsonConvert.DefaultSettings());
                settings.Timeout = _appInstanceSettings.RequestHandlerTimeout;
            });

            // Every client built with these defaults is created by the injected factory instead of
            // Flurl's own.
            builder.WithFactory(() => _flurlClientFactory);
        }
    }
}
