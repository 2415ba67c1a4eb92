/*
 * Hands out Flurl clients from a shared client cache, using the key that the caching-strategy
 * provider derives from the URL. With a root-based strategy, every URL on the same host and port
 * reuses one client.
 */
using ApiService.Core.Abstractions.Interfaces;
using Flurl;
using Flurl.Http;
using Flurl.Http.Configuration;

namespace ApiService.Core.Factories
{
    public class NorratecFlurlClientProvider : IFlurlClientProvider
    {
        private readonly IFlurlClientCachingStrategyProvider _cachingStrategyProvider;
        private readonly IFlurlClientCache _clientCache;

        public NorratecFlurlClientProvider(IFlurlClientCachingStrategyProvider cachingStrategyProvider, IFlurlClientCache clientCache)
        {
            _cachingStrategyProvider = cachingStrategyProvider;
            _clientCache = clientCache;
        }

        public IFlurlClient Get(Url url)
        {
            // GetOrAdd creates and stores a client the first time a key is seen, and returns that
            // same instance for every later URL that maps to the key.
            return _clientCache.GetOrAdd(_cachingStrategyProvider.FromUrl(url));
        }
    }
}
