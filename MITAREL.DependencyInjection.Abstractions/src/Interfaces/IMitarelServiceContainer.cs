/*
 * Contract for the disposable container that MitarelServiceProvider stores and forwards to. It
 * covers running registrations into an optional IServiceCollection, resolving single or multiple
 * services synchronously or asynchronously, resolving with a caller-supplied default, and
 * releasing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace MITAREL.DependencyInjection.Abstractions.Interfaces
{
    public interface IMitarelServiceContainer : IDisposable
    {
        /// <summary>
        /// Registers any services from the IConfigurator services registered in the container
        /// </summary>
        void RegisterServices<TContainer>(TContainer container, IServiceCollection serviceCollection = null) where TContainer : class, IDisposable;
        
        T ResolveService<T>();
        Task<T> ResolveServiceAsync<T>();

        IEnumerable<T> ResolveServices<T>();
        IEnumerable<T> ResolveServicesOrEmpty<T>();
        T ResolveOrDefault<T>(T defaultValue = default);
        
        /// <summary>
        /// MitarelServiceProvider.Initialize calls this on the current container before it replaces
        /// it.
        /// </summary>
        void Release();
    }
}
