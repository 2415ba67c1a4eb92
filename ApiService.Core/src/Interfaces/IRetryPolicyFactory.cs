/*
 * Contract supplying a Polly async policy over HttpResponseMessage results.
 */
using System.Net.Http;
using Polly;

namespace ApiService.Core.Interfaces;

public interface IRetryPolicyFactory
{
	IAsyncPolicy<HttpResponseMessage> GetRetryPolicy();
}
