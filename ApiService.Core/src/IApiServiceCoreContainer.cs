using ApiService.Common.Interfaces;
using ApiService.Core.Abstractions.Interfaces;
using ApiService.Core.Interfaces;
using Flurl.Http.Configuration;
using StrongInject;

namespace ApiService.Core
{
    /// <summary>
    /// What a container that imports ApiServiceCoreModule must build: every service the module hands
    /// on to Microsoft DI.
    /// </summary>
    public interface IApiServiceCoreContainer :
        IContainer<IServiceAssignmentSemaphoreProvider>,
        IContainer<IFlurlClientFactory>,
        IContainer<ISslCertificateErrorHandler>,
        IContainer<IRequestHandler>,
        IContainer<IRetryPolicyFactory>,
        IContainer<IStreamRequestHandler>,
        IContainer<IFlurlClientCachingStrategyProvider>,
        IContainer<IFlurlClientProvider>
    {
    }
}
