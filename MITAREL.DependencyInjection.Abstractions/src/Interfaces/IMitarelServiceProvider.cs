/*
 * Generic instance lookup, used as the StaticsBase shared provider.
 */
using StrongInject;

namespace MITAREL.DependencyInjection.Abstractions.Interfaces
{
    public interface IMitarelServiceProvider
    {
        T GetInstance<T>();
    }
}
