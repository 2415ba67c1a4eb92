using StrongInject;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace MITAREL.DependencyInjection.Abstractions
{
    /// <summary>
    /// Every app container imports this module, so MitarelServiceProvider.Initialize can resolve
    /// the service container from it.
    /// </summary>
    [Register(typeof(MitarelServiceContainer), Scope.SingleInstance, typeof(IMitarelServiceContainer))]
    public class MitarelDependencyInjectionModule
    {
    }
}
