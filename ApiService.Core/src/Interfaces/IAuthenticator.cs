/*
 * Contract that prepares an IFlurlRequest for a host, optionally using serialized request data.
 */
using System.Threading.Tasks;
using Flurl.Http;

namespace ApiService.Core.Interfaces;

public interface IAuthenticator
{
	string Host { get; }

	Task<IFlurlRequest> AuthenticateAsync(IFlurlRequest request, string serializedData = null);
}
