/*
 * Contract that hands out an IFlurlClient chosen for a given URL.
 */
using Flurl;
using Flurl.Http;

namespace ApiService.Core.Abstractions.Interfaces;

public interface IFlurlClientProvider
{
	IFlurlClient Get(Url url);
}
