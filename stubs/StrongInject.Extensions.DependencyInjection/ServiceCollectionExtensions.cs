// Stand-in for StrongInject.Extensions.DependencyInjection: adds services that a StrongInject container builds to a Microsoft DI collection.
using Microsoft.Extensions.DependencyInjection;

namespace StrongInject.Extensions.DependencyInjection
{
    /// <summary>
    /// Each registration asks the StrongInject container for T whenever Microsoft DI builds one, so the
    /// container decides how T is made and whether it is shared (Scope.SingleInstance); Microsoft DI decides
    /// how long it keeps what it got (transient: a new resolution each time, singleton: the first one).
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddTransientServiceUsingContainer<T>(this IServiceCollection services, IContainer<T> container)
            => services.AddServiceUsingContainer(container, ServiceLifetime.Transient);

        public static IServiceCollection AddSingletonServiceUsingContainer<T>(this IServiceCollection services, IContainer<T> container)
            => services.AddServiceUsingContainer(container, ServiceLifetime.Singleton);

        /// <summary>
        /// The value is taken out of the container's Owned wrapper and handed to Microsoft DI, which then
        /// disposes it (if disposable) with the scope or provider that resolved it.
        /// </summary>
        private static IServiceCollection AddServiceUsingContainer<T>(this IServiceCollection services, IContainer<T> container, ServiceLifetime lifetime)
        {
            services.Add(new ServiceDescriptor(typeof(T), _ => container.Resolve().Value!, lifetime));
            return services;
        }
    }
}
