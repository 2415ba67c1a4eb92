/*
 * A configuration step whose Priority defaults to Default (0).
 */
using MITAREL.DependencyInjection.Abstractions.Enums;

namespace MITAREL.DependencyInjection.Abstractions.Interfaces;

public interface IConfigurator
{
    void Configure();
    
    ConfigurationPriority Priority => default;
}
