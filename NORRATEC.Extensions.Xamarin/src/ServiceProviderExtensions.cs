/*
 * Resolves pages from the service provider and checks at compile time that the page type is a
 * NorratecPage bound to the given view-model type.
 */
namespace NORRATEC.Extensions.Xamarin
{
    using System.Threading.Tasks;
    using NORRATEC.DependencyInjection.Abstractions;
    using NORRATEC.Mvvm.Interfaces;
    using NORRATEC.Mvvm.Interfaces.Xamarin.Abstractions;

    public static class ServiceProviderExtensions
    {
        public static TPage ResolvePage<TPage, TViewModel>(this INorratecServiceProvider serviceProvider)
            where TPage : NorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
        {
            // TViewModel only constrains TPage; the provider is asked for TPage alone, and the
            // async variant below works the same way.
            return serviceProvider.ResolveService<TPage>();
        }

        public static async Task<TPage> ResolvePageAsync<TPage, TViewModel>(this INorratecServiceProvider serviceProvider)
            where TPage : NorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
        {
            return await serviceProvider.ResolveServiceAsync<TPage>();
        }
    }
}
