/*
 * Contract that derives a string key from either a Flurl request or a URL.
 */
using Flurl;
using Flurl.Http;

namespace ApiService.Core.Abstractions.Interfaces;

public interface IFlurlClientCachingStrategyProvider
{
	string FromRequest(IFlurlRequest request);

	string FromUrl(Url url);
}
