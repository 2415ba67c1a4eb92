/*
 * A certificate-error handler whose HandleAsync does nothing and completes at once.
 */
using ApiService.Core.Interfaces;
using System.Threading.Tasks;

namespace ApiService.Core.Handlers
{
    public sealed class NorratecSslCertificateErrorHandler : ISslCertificateErrorHandler
    {
        public Task HandleAsync()
        {
            return Task.CompletedTask;
        }
    }
}
