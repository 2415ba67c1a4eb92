/*
 * Adds authentication to outgoing Flurl requests that go to the configured API host. It adds a
 * bearer token when the auth manager returns one, the client app key, and an HMAC-SHA256 signature
 * over the URL from its /api/ segment plus the serialized body. Requests to other hosts pass
 * through unchanged.
 */
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using Flurl;
using Flurl.Http;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using MITAREL.Agnostics.Abstractions.Extensions;
using StrongInject;
using Microsoft.Extensions.DependencyInjection;


namespace ApiService.Services
{
    public sealed class TaskApiAuthenticator : IAuthenticator
    {
        const string ClientAppKeyHeaderName = "ClientAppKey";
        const string ClientAppSignatureHeaderName = "ClientAppSignature";

        readonly IAppAuthModel _appAuthModel;
        readonly IAuthManager _authManager;

        /// <summary>
        /// The host is parsed again from ApiUrl on every read.
        /// </summary>
        public string Host => new Url(_appAuthModel.ApiUrl).Host;

        public TaskApiAuthenticator(IAppAuthModel appAuthModel, IAuthManager authManager)
        {
            _appAuthModel = appAuthModel;
            _authManager = authManager;
        }

        public async Task<IFlurlRequest> AuthenticateAsync(IFlurlRequest request, string serializedData = null)
        {
            // Hosts are compared ignoring case. A request to any other host is returned without
            // credentials added.
            if (!request.Url.Host.Equals(Host, StringComparison.InvariantCultureIgnoreCase))
                return request;

            // Old auth headers are removed first, so a request that passes through again does not
            // keep stale values.
            ClearAuthenticationHeaders(request);

            var accessToken = await _authManager.GetAccessTokenAsync();
            
            // With a null or empty token no Authorization header is set, and only the app key and
            // signature are sent.
            if (!accessToken.IsNullOrEmpty())
                request.WithOAuthBearerToken(accessToken);

            return request
                .WithHeader(ClientAppKeyHeaderName, _appAuthModel.ApiKey)
                .WithHeader(ClientAppSignatureHeaderName, ComputeSignature(_appAuthModel.ApiKey, request.Url, serializedData));
        }

        static void ClearAuthenticationHeaders(IHeadersContainer client)
        {
            client.Headers.Remove("Authorization");
            client.Headers.Remove(ClientAppKeyHeaderName);
            client.Headers.Remove(ClientAppSignatureHeaderName);
        }

        static string ComputeSignature(string clientAppKey, Url url, string requestContent)
        {
            var urlString = url.ToString();

            // A URL without an /api/ segment throws ArgumentException, so every signed request
            // must target a path under it.
            if (!urlString.Contains("/api/"))
                throw new ArgumentException("Unexpected URL format", nameof(url));

            // Everything from the first /api/ onward is kept, including any query string. For
            // example, a URL ending in /base/api/items?x=1 gives /api/items?x=1.
            urlString = urlString.Substring(urlString.IndexOf("/api/", StringComparison.InvariantCulture));

            // string.Join treats a null body as empty, so with no body the message is the path
            // followed by a single newline.
            var message = string.Join("\n", urlString, requestContent);
            var data = Encoding.UTF8.GetBytes(message);

            // The UTF-8 bytes of the app key serve as the HMAC key, and the Base64 of the hash
            // becomes the header value.
            using (var algorithm = new HMACSHA256(Encoding.UTF8.GetBytes(clientAppKey)))
                return Convert.ToBase64String(algorithm.ComputeHash(data));
        }
    }
}
