/*
 * Drives Shell navigation by view model type. The page resolver maps a view model to its page
 * type, the route service maps that page type to a route, and Shell.GoToAsync navigates there.
 * Before navigating, the service subscribes to the shell view model created subject, so the new
 * view model receives its parameter or IInitialize call as soon as it is created. All navigation,
 * back and clear operations run one at a time through a single-slot semaphore, and pages leaving
 * the stack have their view models cancelled and disposed. InitializeNavigation must run once,
 * before any navigation, to set the main page.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Subjects;
using Microsoft.Maui.Controls;
using System.Linq;
using NORRATEC.Mvvm.BaseObjects;
using System.Reactive.Linq;
using MITAREL.Agnostics.Extensions;
using MITAREL.Agnostics.Utilities;

namespace NORRATEC.Services.Maui;

public class ShellNavigationService : IShellNavigationService
{
    private readonly IViewModelService _viewModelService;
    private readonly IRouteService _routeService;
    private readonly MitarelSemaphoreSlim _semaphore;
    private readonly ShellViewModelCreatedSubject _shellViewModelCreatedSubject;
    private readonly IPageResolver _pageResolver;

    public ShellNavigationService(IViewModelService viewModelService, IRouteService routeService, ShellViewModelCreatedSubject shellViewModelCreatedSubject, IPageResolver pageResolver)
    {
        _viewModelService = viewModelService;
        _routeService = routeService;
        _shellViewModelCreatedSubject = shellViewModelCreatedSubject;
        _pageResolver = pageResolver;
        _semaphore = new MitarelSemaphoreSlim(1, 1);
    }

    public void InitializeNavigation<TPage>(TPage page)
        where TPage : Page, new()
    {
        // Throws when a main page is already set, so the root page can be assigned only once.
        CheckIfNavigationWasInitialized();

        Application.Current.MainPage = page;
    }

    public async Task NavigateToAsync<TViewModel, TParam>(TParam initializeParameter, string? customRoute = null)
        where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
    {
        await InternalNavigateAsync<TViewModel, TParam>(initializeParameter, customRoute);
    }

    public async Task NavigateToAsync<TViewModel>(string? customRoute = null)
        where TViewModel : class, IShellViewModelBase
    {
        await InternalNavigateAsync<TViewModel>(InternalInitializeAndNavigateAsync<TViewModel>, customRoute);
    }

    public async Task NavigateToAndClearAsync<TViewModel>(string? customRoute = null)
        where TViewModel : class, IShellViewModelBase
    {
        await InternalNavigateAsync<TViewModel>(InternalNavigateAndClearAsync<TViewModel>, customRoute);
    }

    public async Task GoBackAsync(string? customRoute = null)
    {
        await _semaphore.WaitAsync();

        try
        {
            // A stack of one holds only the root page, so going back does nothing.
            if (Shell.Current.Navigation.NavigationStack.Count <= 1)
            {
                return;
            }

            // Captured before GoToAsync because CurrentPage points to the revealed page
            // afterwards.
            var poppedPage = Shell.Current.CurrentPage;

            // ".." is Shell's relative route for going back one page. A custom route replaces it
            // entirely.
            await Shell.Current.GoToAsync(string.IsNullOrEmpty(customRoute)
                ? ".."
                : customRoute, true);

            // The revealed page's view model is notified before the popped page is torn down.
            if (Shell.Current.CurrentPage.BindingContext is ViewModelCommonBase viewModel)
            {
                await viewModel.OnBackNavigatedAsync();
            }

            OnPagePopped(poppedPage);
        }
        finally
        {
            _semaphore.SafeRelease();
        }
    }

    public async Task ClearStackAsync()
    {
        await _semaphore.WaitAsync();

        try
        {
            // Copied to an array because RemovePage changes the live stack while the loop runs.
            Page[] navStack = Shell.Current.Navigation.NavigationStack.ToArray();

            // Removes pages from the top down and stops at index 1, so the root page stays. For a
            // stack of 4, pages 3, 2 and 1 are removed.
            for (int i = navStack.Length - 1; i > 0; i--)
            {
                Shell.Current.Navigation.RemovePage(navStack[i]);
                OnPagePopped(navStack[i]);
            }
        }
        finally
        {
            _semaphore.SafeRelease();
        }
    }

    private static void OnPagePopped(Page poppedPage)
    {
        // Pages that don't implement this interface are left as they are.
        if (poppedPage is not INorratecShellPage<IShellViewModelBase> norratecShellPage)
        {
            return;
        }

        // The order is: cancel the view model's work, then dispose the view model if it is
        // disposable, then dispose the page.
        norratecShellPage.ViewModel.Cancel();

        if (norratecShellPage.ViewModel is IDisposable disposableViewModel)
        {
            disposableViewModel.Dispose();
        }

        norratecShellPage.Dispose();
    }

    /// <summary>
    /// Navigation is always animated.
    /// </summary>
    private static async Task NavigateAsync(string route)
    {
        await Shell.Current.GoToAsync(route, true);
    }

    private static void CheckIfNavigationWasInitialized()
    {
        if (Application.Current.MainPage != null)
        {
            throw new Exception("Navigation was already initialized");
        }
    }

    private async Task InternalNavigateAsync<TViewModel, TParam>(TParam initializeParameter, string? customRoute = null)
        where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
    {
        // The route is resolved before the semaphore is taken, so an unregistered view model
        // throws without taking the lock.
        Type pageType = _pageResolver.ResolveShellPageType<TViewModel>();

        string pageRoute = GetPageRoute(pageType);

        await _semaphore.WaitAsync();

        try
        {
            await InternalInitializeAndNavigateAsync<TViewModel, TParam>(initializeParameter, string.IsNullOrEmpty(customRoute) ? pageRoute : customRoute);
        }
        finally
        {
            _semaphore.SafeRelease();
        }
    }

    /// <summary>
    /// Shared by NavigateToAsync and NavigateToAndClearAsync. Each passes the navigation step as a
    /// delegate that receives the chosen route.
    /// </summary>
    private async Task InternalNavigateAsync<TViewModel>(Func<string, Task> initializeTask, string? customRoute = null)
            where TViewModel : class, IShellViewModelBase
    {
        Type pageType = _pageResolver.ResolveShellPageType<TViewModel>();

        var pageRoute = GetPageRoute(pageType);

        await _semaphore.WaitAsync();

        try
        {
            await initializeTask(string.IsNullOrEmpty(customRoute) ? pageRoute : customRoute);
        }
        finally
        {
            _semaphore.SafeRelease();
        }
    }

    private async Task InternalInitializeAndNavigateAsync<TViewModel, TParam>(TParam initializeParameter, string route)
        where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
    {
        // Declared as null first so that the lambda below can dispose its own subscription.
        IDisposable? subscription = null;
        subscription = _shellViewModelCreatedSubject.Subscribe(viewModel =>
        {
            if (viewModel is TViewModel vm)
            {
                _viewModelService.InitializeViewModel(vm, initializeParameter);

                // Disposes once the target arrives, so view models a route creates before it do
                // not end the wait.
                subscription?.Dispose();
            }
        });

        await NavigateAsync(route);
        // Disposed after the navigation too, so later creations are not initialized by this call.
        subscription.Dispose();
    }

    private async Task InternalInitializeAndNavigateAsync<TViewModel>(string route)
        where TViewModel : class, IShellViewModelBase
    {
        IDisposable? subscription = null;
        subscription = _shellViewModelCreatedSubject.Subscribe(viewModel =>
        {
            // View models that don't implement IInitialize are not initialized, and the
            // subscription then ends only when navigation completes.
            if (viewModel is TViewModel vm && vm is IInitialize initViewModel)
            {
                _viewModelService.InitializeViewModel(initViewModel);
                subscription?.Dispose();
            }
        });

        await NavigateAsync(route);
        subscription.Dispose();
    }

    private async Task InternalNavigateAndClearAsync<TViewModel>(string route)
            where TViewModel : class, IShellViewModelBase
    {
        // Captured before navigating. Once the new page is shown, the previous page is cancelled
        // and disposed, and other pages on the stack are not touched here.
        var lastPage = Shell.Current.CurrentPage;

        await InternalInitializeAndNavigateAsync<TViewModel>(route);

        OnPagePopped(lastPage);
    }

    /// <summary>
    /// Throws when the route service returns a null or empty route for the page type.
    /// </summary>
    private string GetPageRoute(Type pageType)
    {
        var pageRoute = _routeService.GetRoute(pageType);

        if (string.IsNullOrEmpty(pageRoute))
        {
            throw new Exception($"Route for {pageType} was not registered");
        }

        return pageRoute;
    }
}
