/*
 * Asynchronous counterpart of IConfigurator, whose Priority defaults to Default (0).
 */
using System.Threading.Tasks;
using MITAREL.DependencyInjection.Abstractions.Enums;

namespace MITAREL.DependencyInjection.Abstractions.Interfaces;

public interface IAsyncConfigurator
{
    Task ConfigureAsync();

    ConfigurationPriority Priority => default;
}
