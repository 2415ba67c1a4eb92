/*
 * Resolves view models and pages from the container. The shell view model variants also call
 * CallViewModelCreated on the resolved instance before returning it, while the plain variants
 * return the instance as the container gave it. The async variants await ResolveServiceAsync and
 * then follow the same steps. The page methods take the view model type only as a generic
 * constraint.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace NORRATEC.Mvvm.Maui.Extensions
{
    public static class ServiceProviderExtensions
    {
        /// <summary>
        /// Returns the instance as the container gave it, with no creation callback.
        /// </summary>
        public static TViewModel ResolveViewModel<TViewModel>(this IMitarelServiceContainer serviceContainer)
            where TViewModel : class, IViewModelBase
            => serviceContainer.ResolveService<TViewModel>();
        
        /// <summary>
        /// CallViewModelCreated runs on every call of this method, on whatever instance the
        /// container returns. If the container hands out a shared instance, that instance gets the
        /// call again each time.
        /// </summary>
        public static TViewModel ResolveShellViewModel<TViewModel>(this IMitarelServiceContainer serviceContainer)
            where TViewModel : class, IShellViewModelBase
        {
            var viewModel = serviceContainer.ResolveService<TViewModel>();
            
            viewModel.CallViewModelCreated();
            
            return viewModel;
        }
        
        public static async Task<TViewModel> ResolveViewModelAsync<TViewModel>(this IMitarelServiceContainer serviceContainer)
            where TViewModel : class, IViewModelBase
            => await serviceContainer.ResolveServiceAsync<TViewModel>();
        
        /// <summary>
        /// The creation callback runs only after the asynchronous resolution completes. If
        /// ResolveServiceAsync faults, the exception surfaces from the await and the callback is
        /// skipped.
        /// </summary>
        public static async Task<TViewModel> ResolveShellViewModelAsync<TViewModel>(this IMitarelServiceContainer serviceContainer)
            where TViewModel : class, IShellViewModelBase
        {
            var viewModel = await serviceContainer.ResolveServiceAsync<TViewModel>();
            
            viewModel.CallViewModelCreated();
            
            return viewModel;
        }

        /// <summary>
        /// TViewModel is used only to constrain TPage to a NorratecPage of that view model. Only
        /// the page itself is resolved.
        /// </summary>
        public static TPage ResolvePage<TPage, TViewModel>(this IMitarelServiceContainer serviceContainer)
            where TPage : NorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
            => serviceContainer.ResolveService<TPage>();
        
        /// <summary>
        /// Like ResolvePage, only the page is resolved. Any view model it needs comes from the
        /// container's own construction of the page.
        /// </summary>
        public static async Task<TPage> ResolvePageAsync<TPage, TViewModel>(this IMitarelServiceContainer serviceContainer)
            where TPage : NorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
            => await serviceContainer.ResolveServiceAsync<TPage>();
    }
}
