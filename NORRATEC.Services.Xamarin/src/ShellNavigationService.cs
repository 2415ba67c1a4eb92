/*
 * Drives Xamarin.Forms Shell navigation for view models, letting one navigation, back step or
 * stack clear run at a time through a single-slot semaphore. Forward navigation resolves the page
 * type for the view model and looks up its registered route. It then listens on the
 * view-model-created subject to initialize the target view model, and calls GoToAsync. Going back
 * and clearing the stack cancel each removed page's view model and dispose it when disposable.
 * InitializeNavigation sets the application's main page and may succeed only once.
 */
using NORRATEC.Extensions;
using NORRATEC.Extensions.Utilities;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Xamarin;
using NORRATEC.Mvvm.Subjects;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Services.Xamarin
{
    public class ShellNavigationService : IShellNavigationService
    {
        public ShellNavigationService(IViewModelService viewModelService,
                                      IRouteService routeService,
                                      ShellViewModelCreatedSubject shellViewModelCreatedSubject,
                                      IPageResolver pageResolver)
        {
            _viewModelService = viewModelService;
            _routeService = routeService;
            _shellViewModelCreatedSubject = shellViewModelCreatedSubject;
            _pageResolver = pageResolver;
            _semaphore = new NorratecSemaphoreSlim(1, 1);
        }

        private readonly IViewModelService _viewModelService;
        private readonly IRouteService _routeService;
        private readonly NorratecSemaphoreSlim _semaphore;
        private readonly ShellViewModelCreatedSubject _shellViewModelCreatedSubject;
        private readonly IPageResolver _pageResolver;

        public void InitializeNavigation<TPage>(TPage page) where TPage : global::Xamarin.Forms.Page, new()
        {
            // Throws if a main page is already set, so this can succeed once per application.
            CheckIfNavigationWasInitialized();
            Application.Current.MainPage = page;
        }

        public async Task NavigateToAsync<TViewModel, TParam>(TParam initializeParameter, string customRoute = null) where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
        {
            await InternalNavigateAsync<TViewModel, TParam>(initializeParameter, customRoute);
        }

        public async Task NavigateToAsync<TViewModel>(string customRoute = null) where TViewModel : class, IShellViewModelBase
        {
            await InternalNavigateAsync<TViewModel>(customRoute);
        }

        public async Task GoBackAsync(string customRoute = null)
        {
            await _semaphore.WaitAsync();
            try
            {
                // Captured before navigating, since afterwards CurrentPage is the page being
                // returned to.
                var poppedPage = Shell.Current.CurrentPage;

                // A null or empty route falls back to "..", Shell's relative route for one step
                // back.
                await Shell.Current.GoToAsync(string.IsNullOrEmpty(customRoute) ? ".." : customRoute, true);
                // The revealed page's view model is told before the popped page's view model is
                // cancelled and disposed.
                if (Shell.Current.CurrentPage.BindingContext is ViewModelCommonBase viewModelCommonBase)
                {
                    await viewModelCommonBase.OnBackNavigatedAsync();
                }

                OnPagePopped(poppedPage);
            }
            finally
            {
                // Released in finally so a failing navigation does not block every later call.
                _semaphore.SafeRelease();
            }
        }

        public async Task ClearStackAsync()
        {
            await _semaphore.WaitAsync();
            try
            {
                var navigationStack = Shell.Current.Navigation.NavigationStack.ToArray();
                // Walks from the top down and stops above index 0, so the root page stays; a stack
                // of four removes indices 3, 2 and 1.
                for (var i = navigationStack.Length - 1; i > 0; i--)
                {
                    Shell.Current.Navigation.RemovePage(navigationStack[i]);
                    // Each removed page's view model is cancelled and disposed right after its
                    // removal, one by one from the top.
                    OnPagePopped(navigationStack[i]);
                }
            }
            finally
            {
                _semaphore.SafeRelease();
            }
        }

        private static void OnPagePopped(global::Xamarin.Forms.Page poppedPage)
        {
            // Pages not implementing this interface are left alone, with no cancel or dispose.
            if (poppedPage is not INorratecShellPage<IShellViewModelBase> poppedContentPage)
            {
                return;
            }

            poppedContentPage.ViewModel.Cancel();

            if (poppedContentPage.ViewModel is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        private async Task InternalNavigateAsync<TViewModel, TParam>(TParam initializeParameter, string customRoute = null) where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
        {
            // The route is resolved before the lock is taken, so an unregistered route throws
            // without waiting for or holding it.
            var viewModelType = _pageResolver.ResolveShellPageType<TViewModel>();
            var pageRoute = GetPageRoute(viewModelType);

            await _semaphore.WaitAsync();
            try
            {
                // A non-empty customRoute replaces the registered route, though GetPageRoute still
                // runs and must succeed.
                await InitializeAndNavigateAsync<TViewModel, TParam>(initializeParameter, string.IsNullOrEmpty(customRoute) ? pageRoute : customRoute);
            }
            finally
            {
                _semaphore.SafeRelease();
            }
        }

        private async Task InternalNavigateAsync<TViewModel>(string customRoute = null) where TViewModel : class, IShellViewModelBase
        {
            var viewModelType = _pageResolver.ResolveShellPageType<TViewModel>();
            var pageRoute = GetPageRoute(viewModelType);

            await _semaphore.WaitAsync();
            try
            {
                await InitializeAndNavigateAsync<TViewModel>(string.IsNullOrEmpty(customRoute) ? pageRoute : customRoute);
            }
            finally
            {
                _semaphore.SafeRelease();
            }
        }

        private async Task InitializeAndNavigateAsync<TViewModel, TParam>(TParam initializeParameter,
                                                                          string route) where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
        {
            // Declared before Subscribe so the handler can dispose its own subscription once the
            // target view model is created.
            IDisposable subscription = null;
            subscription = _shellViewModelCreatedSubject.Subscribe(viewModel =>
            {
                if (viewModel is TViewModel targetViewModel)
                {
                    // Runs on whichever call emits the creation, using the parameter captured from
                    // this navigation.
                    _viewModelService.InitializeViewModel<TViewModel, TParam>(targetViewModel, initializeParameter);

                    // Unsubscribes only on the target, so view models a route creates before it
                    // (e.g. a multi-segment route) do not end the wait.
                    subscription?.Dispose();
                }
            });

            await NavigateAsync(route);
            // Ended after the navigation too, so later creations are not initialized by this call.
            subscription.Dispose();
        }

        private async Task InitializeAndNavigateAsync<TViewModel>(string route) where TViewModel : class, IShellViewModelBase
        {
            IDisposable subscription = null;
            subscription = _shellViewModelCreatedSubject.Subscribe(viewModel =>
            {
                // Only a target that also implements IInitialize is initialized; otherwise the
                // handler never unsubscribes and the subscription ends after navigating.
                if (viewModel is TViewModel targetViewModel && targetViewModel is IInitialize initializable)
                {
                    _viewModelService.InitializeViewModel(initializable);
                    subscription?.Dispose();
                }
            });

            await NavigateAsync(route);
            subscription.Dispose();
        }

        private static async Task NavigateAsync(string route)
        {
            // Animated navigation, and the returned task is awaited so the semaphore stays held
            // until Shell finishes.
            await Shell.Current.GoToAsync(route, true);
        }

        private static void CheckIfNavigationWasInitialized()
        {
            if (Application.Current.MainPage != null)
            {
                throw new Exception("Navigation was already initialized");
            }
        }

        private string GetPageRoute(Type pageType)
        {
            // A null or empty route is treated as unregistered and throws, naming the page type.
            var route = _routeService.GetRoute(pageType);
            if (string.IsNullOrEmpty(route))
            {
                throw new Exception($"Route for {pageType} was not registered");
            }

            return route;
        }
    }
}
