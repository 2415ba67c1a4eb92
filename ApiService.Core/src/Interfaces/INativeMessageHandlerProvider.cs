/*
 * Contract that creates an HttpMessageHandler on demand.
 */
using System.Net.Http;

namespace ApiService.Core.Interfaces;

public interface INativeMessageHandlerProvider
{
	HttpMessageHandler CreateMessageHandler();
}
