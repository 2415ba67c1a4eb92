/*
 * Drives page navigation for a Xamarin.Forms app whose Application.MainPage is a NavigationPage.
 * Public calls resolve a page for a view model type through IPageResolver, initialize its view
 * model through IViewModelService, push or pop the page, and report each push and pop to
 * NavigationFlowSubject. InitializeNavigation must run first and only once, because it sets
 * MainPage; later calls throw unless MainPage is a NavigationPage. Pushes and pops run under a
 * single-slot semaphore. GoBackAsync, GoBackToSpecifiedPageAsync and ClearStack cancel and dispose
 * the view models of the pages they remove.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Logging.Subjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Xamarin;
using NORRATEC.Mvvm.Interfaces.Xamarin.Abstractions;
using Xamarin.Forms;

namespace NORRATEC.Services.Xamarin
{
    public partial class NavigationService : INavigationService
    {
        private readonly IViewModelService _viewModelService;
        private readonly AsyncHelper _asyncHelper;
        /// <summary>
        /// Held around every PushPageAsync and PopPageAsync call. With one slot, a second
        /// navigation call waits until the current push or pop has finished awaiting, so stack
        /// changes from quick repeated calls cannot interleave.
        /// </summary>
        private readonly SemaphoreSlim _semaphore;
        private readonly NavigationFlowSubject _navigationFlowSubject;
        private readonly IPageResolver _pageResolver;

        public NavigationService(IViewModelService viewModelService, AsyncHelper asyncHelper, NavigationFlowSubject navigationFlowSubject, IPageResolver pageResolver)
        {
            _viewModelService = viewModelService;
            _asyncHelper = asyncHelper;
            _navigationFlowSubject = navigationFlowSubject;
            _pageResolver = pageResolver;

            // DO NOT DISPOSE, SEMAPHORE IS USED TROUGH THE WHOLE APP LIFETIME
#pragma warning disable CA2213 // Disposable fields should be disposed
            _semaphore = new SemaphoreSlim(1, 1);
#pragma warning restore CA2213 // Disposable fields should be disposed
        }

        /// <summary>
        /// Sets the first page and throws if MainPage is already set. The view model is initialized
        /// only when the resolved page is a NorratecPage&lt;TViewModel&gt; whose view model
        /// implements IInitialize, and this happens before the page becomes MainPage.
        /// </summary>
        public void InitializeNavigation<TViewModel>()
            where TViewModel : class, IViewModelBase
        {
            CheckIfNavigationWasInitialized();
            var page = _pageResolver.ResolvePage<TViewModel>();

            if (page is NorratecPage<TViewModel> norratecPage && norratecPage.ViewModel is IInitialize viewModel)
            {
                _viewModelService.InitializeViewModel(viewModel);
            }

            Application.Current.MainPage = page;
        }

        /// <summary>
        /// Works like the parameterless overload, but whenever the page is a
        /// NorratecPage&lt;TViewModel&gt; its view model always receives initializeParameter, since
        /// the constraint guarantees IInitializeWith&lt;TParam&gt;.
        /// </summary>
        public void InitializeNavigation<TViewModel, TParam>(TParam initializeParameter)
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            CheckIfNavigationWasInitialized();
            var page = _pageResolver.ResolvePage<TViewModel>();

            if (page is NorratecPage<TViewModel> norratecPage)
            {
                _viewModelService.InitializeViewModel<TViewModel, TParam>(norratecPage.ViewModel, initializeParameter);
            }

            Application.Current.MainPage = page;
        }

        public async Task NavigateByPageAsync<TViewModel>()
            where TViewModel : class, IViewModelBase
        {
            await InternalNavigationByPageAsync<TViewModel>();
        }

        public async Task NavigateByPageAsync<TViewModel, TParam>(TParam initializeParameter)
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            await InternalNavigationByPageAsync<TViewModel, TParam>(initializeParameter);
        }

        public async Task GoBackAsync()
        {
            await InternalGoBackAsync();
        }

        /// <summary>
        /// Returns to the page nearest the root whose BindingContext is a TViewModel. If no such
        /// page is on the stack, it pushes a new one instead.
        /// </summary>
        public async Task GoBackToSpecifiedPageAsync<TViewModel>()
            where TViewModel : class, IViewModelBase
        {
            var navigationPage = GetNavigationPage();
            var wantedViewIndex = navigationPage.Navigation.NavigationStack.ToList().FindIndex(page => page.BindingContext is TViewModel);
            if (wantedViewIndex >= 0)
            {
                var actualStack = navigationPage.Navigation.NavigationStack.ToList();
                // Removes the pages strictly between the target and the top page without
                // animation, leaving the top page for the animated pop below. Example: stack [A,
                // B, C, D] with target B (index 1) runs only i = 2, removing C; D is then popped,
                // so B shows.
                for (var i = wantedViewIndex + 1; i < actualStack.Count() - 1; i++)
                {
                    var poppedPage = actualStack[i];
                    Application.Current.MainPage.Navigation.RemovePage(poppedPage);
                    DisposePageViewModel(poppedPage);
                }

                // Skips the pop when the target is already the top page, so calling this for the
                // current page changes nothing.
                if (wantedViewIndex < actualStack.Count - 1)
                {
                    await InternalGoBackAsync();
                }
            }
            else
            {
                await InternalNavigationByPageAsync<TViewModel>();
            }
        }

        /// <summary>
        /// Pops straight to the root through Xamarin.Forms. This path does not take the semaphore,
        /// notify NavigationFlowSubject or dispose the popped view models.
        /// </summary>
        public async Task GoBackToRootAsync()
        {
            var navigationPage = GetNavigationPage();
            await navigationPage.Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Removes everything except actual page, don't use this method for going back!
        /// </summary>
        public void ClearStack()
        {
            var navigationPage = GetNavigationPage();
            // The ToList snapshot lets pages be removed from the live stack while this sequence is
            // enumerated. The current top page is excluded.
            var pagesToRemove = navigationPage.Navigation.NavigationStack.ToList().Where(page => page != navigationPage.CurrentPage);

            foreach (var page in pagesToRemove)
            {
                navigationPage.Navigation.RemovePage(page);
                DisposePageViewModel(page);
            }
        }

        /// <summary>
        /// Pops one page under the semaphore, then notifies the view model of the newly visible
        /// page and disposes the popped page's view model.
        /// </summary>
        private async Task InternalGoBackAsync()
        {
            var navigationPage = GetNavigationPage();

            await _semaphore.WaitAsync();
            try
            {
                // Captured before the pop, because afterwards CurrentPage points at the page
                // underneath.
                var poppedPage = navigationPage.CurrentPage;
                await PopPageAsync();
                // The page revealed by the pop is told it was navigated back to.
                if (navigationPage.CurrentPage is INorratecPage<IViewModelBase> page)
                {
                    AfterBackNavigationAction(page);
                }

                // Disposal runs even when the visible page is not an INorratecPage.
                DisposePageViewModel(poppedPage);
            }
            finally
            {
                _semaphore.SafeRelease();
            }
        }

        private async Task InternalNavigationByPageAsync<TViewModel>()
            where TViewModel : class, IViewModelBase
        {
            await CreateAndPushPageAsync<TViewModel>(InitializeAndPushPageAsync<TViewModel>);
        }

        private async Task InternalNavigationByPageAsync<TViewModel, TParam>(TParam initializeParameter)
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            await CreateAndPushPageAsync<TViewModel>(page => InitializeAndPushPageAsync(page, initializeParameter));
        }

        /// <summary>
        /// Checks up front that MainPage is a NavigationPage, so a missing setup throws before the
        /// semaphore is taken. Page resolution, view model initialization and the push then all
        /// happen while the semaphore is held.
        /// </summary>
        private async Task CreateAndPushPageAsync<TViewModel>(Func<NorratecPage<TViewModel>, Task> navigationFunc)
            where TViewModel : class, IViewModelBase
        {
            GetNavigationPage();
            await _semaphore.WaitAsync();
            try
            {
                var page = _pageResolver.ResolvePage<TViewModel>();
                // If the resolved page is not a NorratecPage, the cast yields null and the
                // navigation function fails on it while the semaphore is still held; the finally
                // block releases it.
                await navigationFunc(page as NorratecPage<TViewModel>);
            }
            finally
            {
                _semaphore.SafeRelease();
            }
        }

        /// <summary>
        /// Initialization runs before the push, so the view model is set up by the time the page
        /// appears. AfterNavigationAction runs only after the push completes.
        /// </summary>
        private async Task InitializeAndPushPageAsync<TViewModel>(NorratecPage<TViewModel> page)
            where TViewModel : class, IViewModelBase
        {
            if (page.ViewModel is IInitialize viewModel)
            {
                _viewModelService.InitializeViewModel(viewModel);
            }

            await PushPageAsync(page);
            AfterNavigationAction(page);
        }

        private async Task InitializeAndPushPageAsync<TViewModel, TParam>(NorratecPage<TViewModel> page,
            TParam initializeParameter)
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            _viewModelService.InitializeViewModel(page.ViewModel, initializeParameter);
            await PushPageAsync(page);
            AfterNavigationAction(page);
        }

        private void AfterBackNavigationAction(INorratecPage<IViewModelBase> page)
        {
            // Not awaited: back navigation finishes without waiting for OnBackNavigatedAsync, and
            // AsyncMode.HandleExceptions is passed to AsyncHelper for its failures.
            _asyncHelper.FireTaskAndForget(page.ViewModel.OnBackNavigatedAsync, AsyncMode.HandleExceptions);
        }

        private async Task PushPageAsync<TPage>(TPage page)
            where TPage : Page
        {
            var navigationPage = GetNavigationPage();
            // The concrete page type is reported before the push is awaited.
            _navigationFlowSubject.Push(page.GetType());
            await navigationPage.PushAsync(page);
        }

        private async Task PopPageAsync()
        {
            var navigationPage = GetNavigationPage();
            // Reports the type of the last NavigationStack entry, which is the page about to be
            // popped, before popping it.
            _navigationFlowSubject.Pop(navigationPage.Navigation.NavigationStack[navigationPage.Navigation.NavigationStack.Count - 1].GetType());
            await navigationPage.PopAsync();
        }

        private static NavigationPage GetNavigationPage()
        {
            // Every navigation after initialization requires MainPage to be a NavigationPage;
            // otherwise a plain Exception is thrown.
            if (!(Application.Current.MainPage is NavigationPage navigationPage))
            {
                throw new Exception("Please initialize the application navigation stack before navigation");
            }

            return navigationPage;
        }

        private static void DisposePageViewModel(Page page)
        {
            // Pages that are not INorratecPage are left alone. For the rest, the view model's
            // Cancel runs first, then Dispose, but only if it implements IDisposable.
            if (page is INorratecPage<IViewModelBase> norratecPage)
            {
                norratecPage.ViewModel.Cancel();
                ((norratecPage.ViewModel) as IDisposable)?.Dispose();
            }
        }

        private static void CheckIfNavigationWasInitialized()
        {
            // Any non-null MainPage counts as initialized, so a page set elsewhere also makes
            // these calls throw.
            if (Application.Current.MainPage != null)
            {
                throw new Exception("Navigation was already initialized");
            }
        }
    }
}
