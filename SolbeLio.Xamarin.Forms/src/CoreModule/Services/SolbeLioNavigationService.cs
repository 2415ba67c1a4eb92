/*
 * Implements the app navigation interface by passing shell navigation calls straight to the
 * injected IShellNavigationService. Both NavigateToAsync overloads and both GoBackAsync overloads
 * forward their arguments unchanged; the parameterless GoBackAsync passes a null route. Page-based
 * navigation and stack clearing are not supported. Those three methods throw
 * NotImplementedException with a shared message, so callers must navigate through the shell
 * routes.
 */
using System.Threading.Tasks;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Xamarin;

namespace SolbeLio.Xamarin.Forms.CoreModule.Services
{
    /// <summary>
    /// SolbeLio <see cref="INavigationService"/> service.
    /// </summary>
    public class SolbeLioNavigationService : IAppNavigationService
    {
        /// <summary>
        /// Shared by every unsupported method, so all of them report the same message.
        /// </summary>
        private const string DefaultNavigationNotUsedExceptionMessage =
            "Default Xamarin navigation is not used in SolbeLio App";
        /// <summary>
        /// The only dependency; every supported call is forwarded to it.
        /// </summary>
        private readonly IShellNavigationService _shellNavigationService;

        /// <summary>
        /// <see cref="SolbeLioNavigationService"/> constructor.
        /// </summary>
        /// <param name="shellNavigationService"><see cref="IShellNavigationService"/> instance.</param>
        public SolbeLioNavigationService(IShellNavigationService shellNavigationService)
        {
            _shellNavigationService = shellNavigationService;
        }

        /// <inherit-doc/>
        public async Task NavigateToAsync<TViewModel, TParam>(TParam initializeParameter = default, string customRoute = null)
            where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
        {
            // The view model type selects the target, and initializeParameter, typed by the
            // IInitializeWith constraint, is passed on with customRoute exactly as received,
            // including null.
            await _shellNavigationService.NavigateToAsync<TViewModel, TParam>(initializeParameter, customRoute);
        }

        /// <inherit-doc/>
        public async Task NavigateToAsync<TViewModel>(string customRoute = null)
            where TViewModel : class, IShellViewModelBase
        {
            // Same forwarding, but with no initialization parameter.
            await _shellNavigationService.NavigateToAsync<TViewModel>(customRoute);
        }

        /// <inherit-doc/>
        public async Task GoBackAsync(string customRoute)
        {
            await _shellNavigationService.GoBackAsync(customRoute);
        }

        /// <inherit-doc/>
        public async Task GoBackAsync()
        {
            // Forwards a null route and leaves its meaning to the shell service.
            await _shellNavigationService.GoBackAsync(null);
        }

        /// <inherit-doc/>
        public Task NavigateByPageAsync<TViewModel>()
            where TViewModel : class, IViewModelBase
        {
            // Throws on every call, so page-based navigation must not be routed through this
            // service.
            throw new System.NotImplementedException(DefaultNavigationNotUsedExceptionMessage);
        }

        /// <inherit-doc/>
        public Task NavigateByPageAsync<TViewModel, TParam>(TParam initializeParameter = default)
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            throw new System.NotImplementedException(DefaultNavigationNotUsedExceptionMessage);
        }

        /// <inherit-doc/>
        public Task ClearStackAsync()
        {
            // Clearing the stack also throws unconditionally.
            throw new System.NotImplementedException(DefaultNavigationNotUsedExceptionMessage);
        }
    }
}
