/*
 * Registers this module and the analytics service as single instances in the StrongInject
 * container. It then makes the container-built service available to a Microsoft DI service
 * collection as a singleton.
 */
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using StrongInject;
using StrongInject.Extensions.DependencyInjection;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Services;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace MITAREL.Analytics;

[Register(typeof(MitarelAnalyticsModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
[Register(typeof(MitarelAnalyticsService), Scope.SingleInstance, typeof(IMitarelAnalyticsService))]
public class MitarelAnalyticsModule : MicrosoftDIConfigurator<IMitarelAnalyticsContainer>
{
    public override void RegisterServices(IServiceCollection serviceCollection, IMitarelAnalyticsContainer container)
    {
        // Microsoft DI requests for the service are answered by resolving it from the StrongInject
        // container, where it is registered as a single instance above.
        serviceCollection.AddSingletonServiceUsingContainer<IMitarelAnalyticsService>(container);
    }
}
