/*
 * Derives the key under which Flurl clients are cached, so every URL with the same root (scheme,
 * host and port) maps to one client.
 */
using ApiService.Core.Abstractions.Interfaces;

using Flurl;
using Flurl.Http;

namespace ApiService.Core.Factories
{
    public class NorratecFlurlClientCachingStrategyProvider : IFlurlClientCachingStrategyProvider
    {
        private const string DefaultClientKey = @"Default";

        public string FromRequest(IFlurlRequest request)
        {
            return FromUrl(request?.Url);
        }

        public string FromUrl(Url url)
        {
            // A null URL, or a null request passed through FromRequest, falls back to the single
            // fixed default key.
            return url?.Root ?? DefaultClientKey;
        }
    }
}
