using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using StrongInject;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace MITAREL.DependencyInjection.Abstractions
{
    /// <summary>
    /// Resolves services at run time from the StrongInject container it is registered in. The
    /// container is handed over by RegisterServices, which MitarelServiceProvider.Initialize calls
    /// right after resolving this object; until then nothing can be resolved.
    /// </summary>
    public sealed class MitarelServiceContainer : IMitarelServiceContainer
    {
        private readonly object _syncRoot = new();
        private IDisposable _container;

        public void RegisterServices<TContainer>(TContainer container, IServiceCollection serviceCollection = null)
            where TContainer : class, IDisposable
        {
            lock (_syncRoot)
            {
                _container = container;
            }

            if (serviceCollection == null)
            {
                return;
            }

            // Higher priority registers first; equal priorities keep the container's order.
            foreach (var configurator in ResolveServicesOrEmpty<IMicrosoftDIConfigurator>().OrderByDescending(configurator => configurator.Priority))
            {
                configurator.RegisterServicesUsingContainer(serviceCollection, container);
            }
        }

        public T ResolveService<T>()
        {
            if (Container is IContainer<T> container)
            {
                return container.Resolve().Value;
            }

            throw new InvalidOperationException($"Couldn't resolve type: {typeof(T).FullName}");
        }

        public Task<T> ResolveServiceAsync<T>() => Task.Run(ResolveService<T>);

        public IEnumerable<T> ResolveServices<T>()
        {
            if (Container is IContainer<T[]> container)
            {
                return container.Resolve().Value;
            }

            throw new InvalidOperationException($"Couldn't resolve the services of type: {typeof(T).FullName}");
        }

        public IEnumerable<T> ResolveServicesOrEmpty<T>()
            => Container is IContainer<T[]> container ? container.Resolve().Value : Array.Empty<T>();

        public T ResolveOrDefault<T>(T defaultValue = default)
            => Container is IContainer<T> container ? container.Resolve().Value : defaultValue;

        /// <summary>
        /// Disposes the container, and with it every single instance it created.
        /// </summary>
        public void Release()
        {
            IDisposable container;
            lock (_syncRoot)
            {
                container = _container;
                _container = null;
            }

            container?.Dispose();
        }

        public void Dispose() => Release();

        private IDisposable Container
        {
            get
            {
                lock (_syncRoot)
                {
                    return _container;
                }
            }
        }
    }
}
