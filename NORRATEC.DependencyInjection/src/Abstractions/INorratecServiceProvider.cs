using System.Collections.Generic;
using System.Threading.Tasks;

namespace NORRATEC.DependencyInjection.Abstractions
{
    /// <summary>
    /// Hands out services from the app's container.
    /// </summary>
    public interface INorratecServiceProvider
    {
        T ResolveService<T>();

        IEnumerable<T> ResolveServices<T>();

        Task<T> ResolveServiceAsync<T>();
    }
}
