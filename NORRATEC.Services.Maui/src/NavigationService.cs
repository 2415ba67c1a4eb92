/*
 * Moves the app between pages that a page resolver builds from view model types, initializing the
 * view model before each push and firing its navigated or back-navigated callback afterwards. One
 * InitializeNavigation call must come first to set the application's main page. Every later push,
 * pop or stack edit requires that main page to be a NavigationPage and throws otherwise. Pushes
 * and single back steps share one semaphore, so they run one at a time, and each of them reports
 * the page type to a navigation flow subject. Pages leaving the stack have their view model
 * cancelled and, when it is disposable, disposed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using Microsoft.Maui.Controls;
using MITAREL.Agnostics.Extensions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace NORRATEC.Services.Maui;

/// <summary>
/// NavigationService is a service responsible for navigating between application pages
/// Pages are created after providing ViewModel type. NavigationService will create Page connected to this ViewModel
/// ViewModel is initialized with IViewModelService - ViewModel and all it's children implementing IInitialize interface will be initialized automatically
/// After navigation is done, AfterNavigationAction method is called
/// </summary>
public partial class NavigationService : INavigationService
{
    private readonly IViewModelService _viewModelService;
    private readonly IAsyncHelper _asyncHelper;
    /// <summary>
    /// Created with a count of one, so only one push or back step holds it at a time; a second call
    /// waits until the first finishes.
    /// </summary>
    private readonly SemaphoreSlim _semaphore;
    private readonly INavigationFlowSubject _navigationFlowSubject;
    private readonly IPageResolver _pageResolver;

    public NavigationService(IViewModelService viewModelService, IAsyncHelper asyncHelper, INavigationFlowSubject navigationFlowSubject, IPageResolver pageResolver)
    {
        _viewModelService = viewModelService;
        _asyncHelper = asyncHelper;
        _navigationFlowSubject = navigationFlowSubject;
        _pageResolver = pageResolver;
        _semaphore = new SemaphoreSlim(1, 1);
    }

    public void InitializeNavigation<TViewModel>() where TViewModel : class, IViewModelBase
    {
        // Throws if a main page already exists, so only one InitializeNavigation call of either
        // overload can succeed.
        CheckIfNavigationWasInitialized();
        var page = _pageResolver.ResolvePage<TViewModel>();

        // Initialization happens only for a NorratecPage of the requested view model whose view
        // model implements IInitialize; any other resolved page still becomes the main page, just
        // uninitialized.
        if (page is NorratecPage<TViewModel> norratecPageWithParameter && norratecPageWithParameter.ViewModel is IInitialize { } viewModel)
        {
            _viewModelService.InitializeViewModel(viewModel);
        }

        // Later navigation looks this page up and requires it to be a NavigationPage.
        Application.Current!.MainPage = page;
    }

    public void InitializeNavigation<TViewModel, TParam>(TParam initializeParameter) where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
    {
        CheckIfNavigationWasInitialized();
        var page = _pageResolver.ResolvePage<TViewModel>();

        if (page is NorratecPage<TViewModel> norratecPageWithParameter)
        {
            _viewModelService.InitializeViewModel(norratecPageWithParameter.ViewModel, initializeParameter);
        }

        Application.Current!.MainPage = page;
    }

    public async Task NavigateByPageAsync<TViewModel>() where TViewModel : class, IViewModelBase
    {
        await InternalNavigationByPageAsync<TViewModel>();
    }

    public async Task NavigateByPageAsync<TViewModel, TParam>(TParam initializeParameter) where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
    {
        await InternalNavigationByPageAsync<TViewModel, TParam>(initializeParameter);
    }

    public async Task GoBackAsync()
    {
        await InternalGoBackAsync();
    }

    public async Task GoBackToSpecifiedPageAsync<TViewModel>() where TViewModel : class, IViewModelBase
    {
        var navigationPage = GetNavigationPage();
        var stack = navigationPage.Navigation.NavigationStack.ToList();
        // The search runs from the bottom of the stack, so when several pages share the view model
        // type the lowest one is the target.
        var foundSpecifiedPageIndex = stack.FindIndex((page) => page.BindingContext is TViewModel);

        if (foundSpecifiedPageIndex >= 0)
        {
            // Removes every page strictly between the target and the top page, leaving the top
            // page for the pop below. Example: with stack A, B, C, D and target B at index 1, only
            // C at index 2 is removed here, then D is popped, and B ends on top with its
            // back-navigated callback fired.
            for (var i = foundSpecifiedPageIndex + 1; i < stack.Count - 1; i++)
            {
                var page = stack[i];
                Application.Current!.MainPage!.Navigation.RemovePage(page);
                DisposePageViewModel(page);
            }

            // When the target is already the top page there is nothing to pop.
            if (foundSpecifiedPageIndex < stack.Count - 1)
            {
                await InternalGoBackAsync();
            }
        }
        else
        {
            // When no page in the stack has that view model, a new page for it is pushed instead.
            await InternalNavigationByPageAsync<TViewModel>();
        }
    }

    public async Task GoBackToRootAsync()
    {
        var navigationPage = GetNavigationPage();
        // Pops straight to the root through the navigation API rather than through
        // InternalGoBackAsync.
        await navigationPage.Navigation.PopToRootAsync();
    }

    public void ClearStack()
    {
        var navigationPage = GetNavigationPage();
        // The stack is copied with ToList so removing pages does not disturb the enumeration; only
        // the current page stays.
        foreach (var page in navigationPage.Navigation.NavigationStack.ToList().Where(page => page != navigationPage.CurrentPage))
        {
            navigationPage.Navigation.RemovePage(page);
            DisposePageViewModel(page);
        }
    }

    private static NavigationPage GetNavigationPage()
    {
        // Thrown both before InitializeNavigation has run and when the main page was set to
        // something other than a NavigationPage.
        if (Application.Current!.MainPage is not NavigationPage navigationPage)
        {
            throw new Exception("Please initialize the application navigation stack before navigation");
        }

        return navigationPage;
    }

    private static void DisposePageViewModel(Page page)
    {
        // Pages that are not INorratecPage<IViewModelBase> are skipped without cancelling
        // anything.
        if (page is not INorratecPage<IViewModelBase> norratecPage)
        {
            return;
        }

        // Cancel runs before Dispose, so the view model is told to stop its work while it is still
        // undisposed.
        norratecPage.ViewModel.Cancel();
        if (norratecPage.ViewModel is IDisposable disposableViewModel)
        {
            disposableViewModel.Dispose();
        }
    }

    private static void CheckIfNavigationWasInitialized()
    {
        if (Application.Current!.MainPage != null)
        {
            throw new Exception("Navigation was already initialized");
        }
    }

    private async Task InternalGoBackAsync()
    {
        var navigationPage = GetNavigationPage();
        // GetNavigationPage runs before the wait, so a missing navigation stack throws without
        // taking the semaphore.
        await _semaphore.WaitAsync();
        try
        {
            // Captured before the pop because CurrentPage afterwards points to the page
            // underneath.
            var poppedPage = navigationPage.CurrentPage;
            await PopPageAsync();

            // The page now on top gets its back-navigated callback before the popped page is torn
            // down.
            if (navigationPage.CurrentPage is INorratecPage<IViewModelBase> currentPageNorratec)
            {
                AfterBackNavigationAction(currentPageNorratec);
            }

            DisposePageViewModel(poppedPage);

            // Besides the view model, every element in the popped page's visual tree that
            // implements IDisposable is disposed.
            foreach (var disposableView in poppedPage.GetVisualTreeDescendants().OfType<IDisposable>())
            {
                disposableView.Dispose();
            }
        } finally
        {
            // Released in finally so a failed pop does not leave later navigation waiting.
            _semaphore.SafeRelease();
        }
    }

    private async Task InternalNavigationByPageAsync<TViewModel>() where TViewModel : class, IViewModelBase
    {
        await CreateAndPushPageAsync<TViewModel>(InitializeAndPushPageAsync);
    }

    private async Task InternalNavigationByPageAsync<TViewModel, TParam>(TParam initializeParameter) where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
    {
        await CreateAndPushPageAsync<TViewModel>(page => InitializeAndPushPageAsync(page, initializeParameter));
    }

    private async Task CreateAndPushPageAsync<TViewModel>(Func<NorratecPage<TViewModel>, Task> navigationFunc) where TViewModel : class, IViewModelBase
    {
        // Called only for its check: it throws before the semaphore is taken when navigation was
        // never initialized.
        GetNavigationPage();
        await _semaphore.WaitAsync();
        try
        {
            var page = _pageResolver.ResolvePage<TViewModel>();
            // If the resolver returns a page that is not NorratecPage<TViewModel>, a null page is
            // passed in.
            await navigationFunc(page as NorratecPage<TViewModel>)!;
        }
        finally
        {
            _semaphore.SafeRelease();
        }
    }

    private async Task InitializeAndPushPageAsync<TViewModel>(NorratecPage<TViewModel> page) where TViewModel : class, IViewModelBase
    {
        if (page.ViewModel is IInitialize { } viewModel)
        {
            _viewModelService.InitializeViewModel(viewModel);
        }

        await PushPageAsync(page);
        // Runs after the push completes, so OnNavigatedAsync starts once the page is on the stack.
        AfterNavigationAction(page);
    }

    private async Task InitializeAndPushPageAsync<TViewModel, TParam>(NorratecPage<TViewModel> page, TParam initializeParameter)
        where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
    {
        _viewModelService.InitializeViewModel(page.ViewModel, initializeParameter);
        await PushPageAsync(page);
        AfterNavigationAction(page);
    }

    private void AfterNavigationAction(INorratecPage<IViewModelBase> page)
    {
        // The navigation call returns without waiting for OnNavigatedAsync to finish.
        _asyncHelper.FireTaskAndForget(page.ViewModel.OnNavigatedAsync);
    }

    private void AfterBackNavigationAction(INorratecPage<IViewModelBase> page)
    {
        _asyncHelper.FireTaskAndForget(page.ViewModel.OnBackNavigatedAsync);
    }

    private async Task PushPageAsync<TPage>(TPage page) where TPage : Page
    {
        var navigationPage = GetNavigationPage();
        // The type is reported before the push starts, so the flow subject already holds the new
        // page's type while the push is in progress.
        _navigationFlowSubject.Push(page.GetType());

        await navigationPage.PushAsync(page);
    }

    private async Task PopPageAsync()
    {
        var navigationPage = GetNavigationPage();
        // Reports the type of the last entry in NavigationStack, the top page, which is the page
        // the following PopAsync removes.
        _navigationFlowSubject.Pop(navigationPage.Navigation.NavigationStack[navigationPage.Navigation.NavigationStack.Count - 1].GetType());

        await navigationPage.PopAsync();
    }
}
