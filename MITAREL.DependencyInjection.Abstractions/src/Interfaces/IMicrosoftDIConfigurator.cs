/*
 * Adds registrations to an IServiceCollection from a container passed as object; Priority defaults
 * to Default.
 */
using Microsoft.Extensions.DependencyInjection;
using MITAREL.DependencyInjection.Abstractions.Enums;

namespace MITAREL.DependencyInjection.Abstractions.Interfaces;

public interface IMicrosoftDIConfigurator
{
    void RegisterServicesUsingContainer(IServiceCollection serviceCollection, object container);

    ConfigurationPriority Priority => default;
}
