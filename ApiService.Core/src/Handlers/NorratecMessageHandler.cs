/*
 * A delegating handler that runs each send through a Polly policy. When the policy retries, it
 * calls the inner handler again with the same request message.
 */
using Polly;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Core.Handlers
{
    public class NorratecMessageHandler : DelegatingHandler
    {
        private readonly IAsyncPolicy<HttpResponseMessage> _policy;

        public NorratecMessageHandler(HttpMessageHandler innerHandler, IAsyncPolicy<HttpResponseMessage> policy)
            : base(innerHandler)
        {
            _policy = policy;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The token that Polly hands to each attempt is the one passed to the inner send, so
            // the caller's cancellation reaches every attempt.
            return await _policy.ExecuteAsync(async ct => await base.SendAsync(request, ct), cancellationToken);
        }
    }
}
