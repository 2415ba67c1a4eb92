/*
 * Wires the API service's HTTP plumbing into two dependency-injection systems. The Register
 * attributes declare StrongInject registrations that map each concrete type to its interface.
 * RegisterServices then copies selected services into a Microsoft IServiceCollection, where each
 * is resolved from the StrongInject container that the caller passes in. The module registers
 * itself as IMicrosoftDIConfigurator, so the container can supply the configurator.
 */
using ApiService.Common.Interfaces;
using ApiService.Common.Services;
using ApiService.Core.Configuration;
using ApiService.Core.Factories;
using ApiService.Core.Handlers;
using ApiService.Core.Interfaces;
using ApiService.Core.Abstractions.Interfaces;
using Flurl.Http.Configuration;
using StrongInject;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using StrongInject.Extensions.DependencyInjection;

namespace ApiService.Core
{
    /// <summary>
    /// The three SingleInstance registrations are the only ones added as singletons below.
    /// Registrations without a scope use StrongInject's default per-resolution scope and are added
    /// as transient.
    /// </summary>
    [Register(typeof(ApiServiceCoreModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
    [Register(typeof(ServiceAssignmentSemaphoreProvider), Scope.SingleInstance, typeof(IServiceAssignmentSemaphoreProvider))]
    [Register(typeof(NorratecHttpClientFactory), Scope.SingleInstance, typeof(IFlurlClientFactory))]
    [Register(typeof(NorratecSslCertificateErrorHandler), Scope.SingleInstance, typeof(ISslCertificateErrorHandler))]
    [Register(typeof(RequestHandler), typeof(IRequestHandler))]
    [Register(typeof(RetryPolicyFactory), typeof(IRetryPolicyFactory))]
    [Register(typeof(FlurlConfigurator), typeof(IConfigurator))]
    [Register(typeof(StreamRequestHandler), typeof(IStreamRequestHandler))]
    [Register(typeof(NorratecFlurlClientCachingStrategyProvider), typeof(IFlurlClientCachingStrategyProvider))]
    [Register(typeof(NorratecFlurlClientProvider), typeof(IFlurlClientProvider))]
    public class ApiServiceCoreModule : MicrosoftDIConfigurator<IApiServiceCoreContainer>
    {
        /// <summary>
        /// FlurlConfigurator is registered as IConfigurator above but is not added to the service
        /// collection here.
        /// </summary>
        public override void RegisterServices(IServiceCollection services, IApiServiceCoreContainer container)
        {
            services.AddSingletonServiceUsingContainer<IServiceAssignmentSemaphoreProvider>(container);
            services.AddSingletonServiceUsingContainer<IFlurlClientFactory>(container);
            services.AddSingletonServiceUsingContainer<ISslCertificateErrorHandler>(container);
            // Transient here means each Microsoft DI request resolves a new instance from the
            // container.
            services.AddTransientServiceUsingContainer<IRequestHandler>(container);
            services.AddTransientServiceUsingContainer<IRetryPolicyFactory>(container);
            services.AddTransientServiceUsingContainer<IStreamRequestHandler>(container);
            services.AddTransientServiceUsingContainer<IFlurlClientCachingStrategyProvider>(container);
            services.AddTransientServiceUsingContainer<IFlurlClientProvider>(container);
        }
    }
}
