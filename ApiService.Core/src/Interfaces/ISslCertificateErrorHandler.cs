/*
 * Contract for an asynchronous reaction to an SSL certificate error.
 */
using System.Threading.Tasks;

namespace ApiService.Core.Interfaces;

public interface ISslCertificateErrorHandler
{
	Task HandleAsync();
}
