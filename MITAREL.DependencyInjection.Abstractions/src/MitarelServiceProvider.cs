/*
 * Static entry point to one current service container. Initialize builds a StrongInject container,
 * resolves the IMitarelServiceContainer from it and has it run its registrations; Get, GetAll and
 * GetOrDefault then forward to that container. The static constructor hands an instance to
 * StaticsBase, so StaticsBase.Get reaches the same container.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using StrongInject;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace MITAREL.DependencyInjection.Abstractions
{
    public class MitarelServiceProvider : IMitarelServiceProvider
    {
        /// <summary>
        /// Builds a new object on every read; this is harmless because instances keep no state of
        /// their own.
        /// </summary>
        public static MitarelServiceProvider Instance => new MitarelServiceProvider();
        public static IMitarelServiceContainer ServiceContainer { get; private set; }

        static MitarelServiceProvider()
        {
            // Runs once, so the set-once StaticsBase provider receives exactly one instance from
            // here.
            StaticsBase.ServiceProvider = Instance;
        }
        
        private MitarelServiceProvider(){}

        public static TContainer Initialize<TContainer>(IServiceCollection serviceCollection = null, Action<TContainer> action = null)
            where TContainer : class, IDisposable, IContainer<IMitarelServiceContainer>, new()
        {
            // Releases the previous container, if there is one; on the first call this does
            // nothing.
            Release();

            var container = new TContainer();

            // The callback runs before Resolve, so it can prepare the container first.
            action?.Invoke(container);

            ServiceContainer = container.Resolve().Value;

            ServiceContainer.RegisterServices(container, serviceCollection);

            return container;
        }

        /// <summary>
        /// Until Initialize has run, ServiceContainer is null and these lookups throw
        /// NullReferenceException.
        /// </summary>
        public static T Get<T>() => ServiceContainer.ResolveService<T>();

        public static IEnumerable<T> GetAll<T>() => ServiceContainer.ResolveServices<T>();
        public static T GetOrDefault<T>(T defaultValue = default) => ServiceContainer.ResolveOrDefault(defaultValue);
        
        public static void Release() => ServiceContainer?.Release();

        public T GetInstance<T>() => Get<T>();
    }
}
