using Microsoft.Extensions.DependencyInjection;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace MITAREL.DependencyInjection.Abstractions.Basics;

/// <summary>
/// Basic MicrosoftDIConfigurator patter. Useful if you only want to register services to the DI that require other DI services.
/// </summary>
public abstract class MicrosoftDIConfigurator<TContainer> : IMicrosoftDIConfigurator
{
    public abstract void RegisterServices(IServiceCollection serviceCollection, TContainer container);

    /// <summary>
    /// The cast throws InvalidCastException if the container passed in is not a TContainer.
    /// </summary>
    public void RegisterServicesUsingContainer(IServiceCollection serviceCollection, object container)
    {
        RegisterServices(serviceCollection, (TContainer)container);
    }
}
