/*
 * Navigation between view models, with two families of methods. The route-based methods take shell
 * view models and an optional custom route. The page-based methods take plain view models. The
 * TParam overloads require IInitializeWith<TParam>, so the parameter type is checked when the code
 * compiles.
 */
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IAppNavigationService
    {
        public Task NavigateToAsync<TViewModel, TParam>(TParam initializeParameter, string customRoute = null)
            where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>;

        public Task NavigateToAsync<TViewModel>(string customRoute = null)
            where TViewModel : class, IShellViewModelBase;

        public Task NavigateToAndClearAsync<TViewModel>(string customRoute = null)
            where TViewModel : class, IShellViewModelBase;

        public Task GoBackAsync(string customRoute);

        public Task GoBackAsync();

        public Task NavigateByPageAsync<TViewModel>()
            where TViewModel : class, IViewModelBase;

        public Task NavigateByPageAsync<TViewModel, TParam>(TParam initializeParameter)
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>;

        public Task ClearStackAsync();
    }
}
