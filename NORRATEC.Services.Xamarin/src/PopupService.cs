/*
 * Shows and closes Rg.Plugins popup pages chosen by view model type, and can hand back a function
 * that waits for a popup's result. Every show overload runs through InternalBeginShowPopupAsync,
 * which asks PopupSemaphoresProvider whether the popup may appear, then builds the page (on the
 * main thread by default), initializes its binding context, pushes it and reports the push to the
 * provider. The returned function awaits the page's closing task and then removes the popup in a
 * finally block. Removal goes through PopPopupAsync, which pops the page, reports the pop, then
 * cancels and disposes the binding context and page where they support it.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Extensions.Flow;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Xamarin;
using NORRATEC.Mvvm.Interfaces.Xamarin.Abstractions;
using NORRATEC.Services.Xamarin.Helpers;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;

namespace NORRATEC.Services.Xamarin
{
    /// <inheritdoc />
    public class PopupService : IPopupService
    {
        private readonly IPopupNavigation _popupNavigation;
        private readonly IViewModelService _viewModelService;
        private readonly INorratecDispatcher _dispatcher;
        private readonly ILogger _logger;
        /// <summary>
        /// Decides whether a popup may be shown and is told of every push and pop, so it holds
        /// state across all popups this service handles.
        /// </summary>
        private readonly PopupSemaphoresProvider _popupSemaphoresProvider;
        /// <summary>
        /// Maps a view model type to a wrapper giving the popup page type (ReturnType) and a
        /// default factory (CreatePopup).
        /// </summary>
        private readonly IPageResolver _pageResolver;

        /// <summary>
        /// It Initializes PopupService
        /// </summary>
        /// <param name="popupNavigation">IPopupNavigation service</param>
        /// <param name="viewModelService">IViewModelService service</param>
        /// <param name="dispatcher">INorratecDispatcher service</param>
        /// <param name="logger">ILogger service</param>
        /// <param name="popupSemaphoresProvider">PopupSemaphoresProvider service</param>
        /// <param name="pageResolver">IPageResolver service</param>
        public PopupService(
            IPopupNavigation popupNavigation,
            IViewModelService viewModelService,
            INorratecDispatcher dispatcher,
            ILogger logger,
            PopupSemaphoresProvider popupSemaphoresProvider,
            IPageResolver pageResolver)
        {
            _popupNavigation = popupNavigation;
            _viewModelService = viewModelService;
            _dispatcher = dispatcher;
            _logger = logger;
            _popupSemaphoresProvider = popupSemaphoresProvider;
            _pageResolver = pageResolver;
        }

        /// <inheritdoc />
        public async Task ShowPopupAsync<TViewModel>() where TViewModel : class, INorratecCommonPopupViewModel
        {
            await ShowPopupAsync<TViewModel, object>();
        }

        /// <inheritdoc />
        public async Task ShowPopupAsync<TViewModel, TParam>(TParam initializeParameter = default)
            where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
        {
            // The object result is discarded; this still awaits the whole lifetime of the popup,
            // not just its push.
            await InternalShowPopupWithParamAsync<TViewModel, TParam, object>(initializeParameter);
        }

        /// <inheritdoc />
        public async Task<TOutput> ShowPopupAsync<TViewModel, TParam, TOutput>(TParam initializeParameter = default)
            where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
        {
            return await InternalShowPopupWithParamAsync<TViewModel, TParam, TOutput>(initializeParameter);
        }

        /// <inheritdoc />
        public async Task<TOutput> ShowPopupAsync<TViewModel, TOutput>() where TViewModel : class, INorratecCommonPopupViewModel
        {
            // Passes no parameter and no view model getter, so InitializePopup runs only the
            // parameterless initialization.
            return await InternalShowPopupAsync<TViewModel, object, TOutput>();
        }

        /// <inheritdoc />
        public async Task<Func<Task<TOutput>>> BeginShowPopupAsync<TViewModel, TParam, TOutput>(TParam initializeParameter = default, CancellationToken cancellationToken = default, bool cancelResultTask = true)
            where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
        {
            // When this task completes the popup is already pushed, or was refused; the returned
            // function starts the wait only when the caller invokes it. The token and
            // cancelResultTask are captured for that later wait.
            var popupResult = await InternalBeginShowPopupWithParamAsync<TViewModel, TParam, TOutput>(cancellationToken, cancelResultTask, initializeParameter);

            return popupResult.PopupResultTask;
        }

        /// <inheritdoc />
        public async Task<Func<Task<TOutput>>> BeginShowPopupAsync<TViewModel, TOutput>(CancellationToken cancellationToken = default, bool cancelResultTask = true)
            where TViewModel : class, INorratecCommonPopupViewModel
        {
            var popupResult = await InternalBeginShowPopupAsync<TViewModel, object, TOutput>(cancellationToken, cancelResultTask);

            return popupResult.PopupResultTask;
        }

        /// <inheritdoc />
        public async Task ClosePopupAsync<TViewModel>(bool animate = true)
            where TViewModel : class, INorratecCommonPopupViewModel
        {
            // Matches by exact runtime type, so only the first page of that type in the stack is
            // closed. If none matches, or it is not a NorratecPopupPageBase, nothing happens.
            var popupWrapper = _pageResolver.GetPopupWrapper<TViewModel>();
            var popupPage = _popupNavigation.PopupStack
                .FirstOrDefault(popup => popup.GetType() == popupWrapper.ReturnType) as NorratecPopupPageBase;

            if (popupPage is null)
            {
                return;
            }

            await PopPopupAsync(popupPage, animate);
        }

        /// <inheritdoc />
        public async Task CloseAllPopupsAsync(bool animate = true)
        {
            // Reverse pops the most recently pushed pages first. ToList takes a snapshot because
            // PopPopupAsync changes PopupStack while the loop runs.
            foreach (var popupPage in _popupNavigation.PopupStack.OfType<NorratecPopupPageBase>().Reverse().ToList())
            {
                await PopPopupAsync(popupPage, animate);
            }
        }

        private async Task ClosePopupAsync<TPopup>(TPopup popupPage, bool animate = true)
            where TPopup : NorratecPopupPageBase
        {
            // Compares by reference, so a page that is no longer on the stack is only logged and
            // is never removed a second time.
            if (!_popupNavigation.PopupStack.Any(popup => popup == popupPage))
            {
                _logger.LogInfo($"There is no popup page matching reference for type: {popupPage.GetType().FullName}");
                return;
            }

            await PopPopupAsync(popupPage, animate);
        }

        private async Task<TOutput> InternalShowPopupWithParamAsync<TViewModel, TParam, TOutput>(
            TParam initializeParameter = default,
            CancellationToken cancellationToken = default,
            bool cancelResultTask = true)
            where TViewModel : class, IInitializeWith<TParam>, INorratecCommonPopupViewModel
        {
            // The getter casts the page to NorratecPopupPageBase<TViewModel, TOutput> to reach the
            // view model that receives the initialize parameter.
            return await InternalShowPopupAsync<TViewModel, TParam, TOutput>(
                initializeParameter,
                cancellationToken,
                cancelResultTask,
                null,
                true,
                popupPage => (popupPage as NorratecPopupPageBase<TViewModel, TOutput>)?.ViewModel);
        }

        // Main popup implementation method
        private async Task<TOutput> InternalShowPopupAsync<TViewModel, TParam, TOutput>(
            TParam initializeParameter = default,
            CancellationToken cancellationToken = default,
            bool cancelResultTask = true,
            Func<NorratecPopupPageBase> popupFactory = null,
            bool invokeFactoryOnMainThread = true,
            Func<NorratecPopupPageBase, IInitializeWith<TParam>> getInitializableWithParamViewModel = null)
            where TViewModel : class, INorratecCommonPopupViewModel
        {
            var popupResult = await InternalBeginShowPopupAsync<TViewModel, TParam, TOutput>(
                cancellationToken,
                cancelResultTask,
                initializeParameter,
                popupFactory,
                invokeFactoryOnMainThread,
                getInitializableWithParamViewModel);

            // Awaits the push first, then the result at once, so the caller receives TOutput only
            // after the popup closes.
            return await popupResult.PopupResultTask();
        }

        private async Task<PopupShownResult<TOutput>> InternalBeginShowPopupWithParamAsync<TViewModel, TParam, TOutput>(
            CancellationToken cancellationToken,
            bool cancelResultTask,
            TParam initializeParameter)
            where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
        {
            return await InternalBeginShowPopupAsync<TViewModel, TParam, TOutput>(
                cancellationToken,
                cancelResultTask,
                initializeParameter,
                null,
                true,
                popupPage => (popupPage as NorratecPopupPageBase<TViewModel, TOutput>)?.ViewModel);
        }

        // Implamentation of creatig and presenting popup, called by all public overloads
        private async Task<PopupShownResult<TOutput>> InternalBeginShowPopupAsync<TViewModel, TParam, TOutput>(
            CancellationToken cancellationToken,
            bool cancelResultTask,
            TParam initializeParameter = default,
            Func<NorratecPopupPageBase> popupFactory = null,
            bool invokeFactoryOnMainThread = true,
            Func<NorratecPopupPageBase, IInitializeWith<TParam>> getInitializableWithParamViewModel = null)
            where TViewModel : class, INorratecCommonPopupViewModel
        {
            var popupPage = await TryPushPopupAsync<TViewModel, TParam>(
                popupFactory,
                initializeParameter,
                invokeFactoryOnMainThread,
                getInitializableWithParamViewModel);

            if (popupPage is null)
            {
                // A refused popup yields default(TOutput) without showing anything; for example,
                // null for a string result or 0 for an int result.
                return new PopupShownResult<TOutput> { PopupResultTask = () => Task.FromResult(default(TOutput)) };
            }

            // The cast and wait happen inside the lambda, so nothing waits on the page until the
            // caller invokes PopupResultTask.
            return new PopupShownResult<TOutput>
            {
                PopupResultTask = () => WaitUntilPopupClosesAsync<NorratecPopupPageBase<TOutput>, TOutput>(popupPage as NorratecPopupPageBase<TOutput>, cancellationToken, cancelResultTask)
            };
        }

        private async Task<TOutput> WaitUntilPopupClosesAsync<TPopup, TOutput>(
            TPopup popupPage,
            CancellationToken cancellationToken,
            bool cancelResultTask)
            where TPopup : NorratecPopupPageBase<TOutput>
        {
            try
            {
                if (cancelResultTask && cancellationToken != default)
                {
                    // The wait races a delay that only the token can end; cancelling ends
                    // this wait and lets the finally block close the popup, while the closing task
                    // itself stays pending. A default token cannot cancel, so it skips the
                    // wrapper.
                    var closingTask = popupPage.PageClosingTaskCompletionSource.Task;
                    // The outer await yields whichever task finished first. The inner await
                    // rethrows from that task, so a cancelled token surfaces as
                    // OperationCanceledException here.
                    await await Task.WhenAny(closingTask, Task.Delay(Timeout.Infinite, cancellationToken));
                    // Reached only when the closing task won the race; awaiting it again returns
                    // its result or rethrows its fault.
                    return await closingTask;
                }

                // Used when cancelResultTask is false or the token is default; this wait cannot be
                // cancelled.
                return await popupPage.PageClosingTaskCompletionSource.Task;
            }
            finally
            {
                // Runs after a result, a fault or a cancellation, so the popup is taken off the
                // stack in every case. ClosePopupAsync skips pages that are already gone.
                await ClosePopupAsync(popupPage);
            }
        }

        private async Task<NorratecPopupPageBase> TryPushPopupAsync<TViewModel, TParam>(
            Func<NorratecPopupPageBase> popupFactory = null,
            TParam initializeParameter = default,
            bool invokeFactoryOnMainThread = true,
            Func<NorratecPopupPageBase, IInitializeWith<TParam>> getInitializableWithParamViewModel = null)
            where TViewModel : class, INorratecCommonPopupViewModel
        {
            var popupWrapper = _pageResolver.GetPopupWrapper<TViewModel>();
            // A factory passed by the caller takes precedence; otherwise the wrapper's CreatePopup
            // builds the page.
            popupFactory ??= popupWrapper.CreatePopup;

            // The provider decides from the page type and the initialize parameter. The returned
            // result carries popup info only when showing is allowed.
            var result =
                await _popupSemaphoresProvider.ShouldShowPopupAsync(popupWrapper.ReturnType, initializeParameter);

            if (!result.TryGetData(out var popupInfo))
            {
                // Returning null makes InternalBeginShowPopupAsync produce the default-result
                // function.
                return null;
            }

            try
            {
                // Page construction runs through the dispatcher unless the caller asks for it to
                // run on the current thread.
                var popupPage = invokeFactoryOnMainThread
                    ? await _dispatcher.InvokeOnMainThreadAsync(popupFactory)
                    : popupFactory();

                // Init popup
                popupInfo?.SetPopupPage(popupPage);
                // Runs before the push, so the binding context is initialized before the page is
                // shown.
                InitializePopup(popupPage, initializeParameter, getInitializableWithParamViewModel);

                // Add to PopupNavigation stack
                await PushPopupAsync(popupPage);

                return popupPage;
            }
            catch
            {
                // Any failure in building, initializing or pushing calls TryReleasePageLock on the
                // popup info. The bare throw then passes the original exception on to the caller
                // unchanged.
                popupInfo?.TryReleasePageLock();
                throw;
            }
        }

        private void InitializePopup<TPopup, TParam>(
            TPopup popupPage,
            TParam initializeParameter,
            Func<TPopup, IInitializeWith<TParam>> getInitializableWithParamViewModel)
            where TPopup : NorratecPopupPageBase
        {
            // The parameterless initialization applies to any binding context implementing
            // IInitialize and always runs before the parameterized one.
            if (popupPage.BindingContext is IInitialize initializableViewModel)
            {
                _viewModelService.InitializeViewModel(initializableViewModel);
            }

            // Both checks must pass. A null parameter, such as the object default, skips this
            // step, while a value-type parameter such as int 0 is never null and always passes.
            if (initializeParameter is not null && getInitializableWithParamViewModel is not null)
            {
                _viewModelService.InitializeViewModel(getInitializableWithParamViewModel(popupPage), initializeParameter);
            }
        }

        private async Task PushPopupAsync<TPopup>(TPopup popupPage)
            where TPopup : NorratecPopupPageBase
        {
            // The provider is told only after PushAsync completes. If PushAsync throws,
            // OnPopupPushed is skipped and TryPushPopupAsync's catch runs instead.
            await _popupNavigation.PushAsync(popupPage);
            _popupSemaphoresProvider.OnPopupPushed(popupPage);
        }

        private async Task PopPopupAsync<TPopup>(TPopup popupPage, bool animate = true)
            where TPopup : NorratecPopupPageBase
        {
            // The page is removed and reported before disposal, so the provider's bookkeeping is
            // updated even if disposal later throws.
            await _popupNavigation.RemovePageAsync(popupPage, animate);
            _popupSemaphoresProvider.OnPopupPopped(popupPage);

            DisposePopupPage(popupPage);
            // Only when animate is false are the default closing and closed results set here,
            // after the page and binding context are already disposed.
            if (!animate)
            {
                popupPage.SetDefaultClosingResult();
                popupPage.SetDefaultClosedResult();
            }
        }

        /// <summary>
        /// Cancels the view model, then disposes the binding context, then the page. Each step runs
        /// only if the object implements the matching interface.
        /// </summary>
        private static void DisposePopupPage<TPopup>(TPopup popupPage)
            where TPopup : NorratecPopupPageBase
        {
            if (popupPage.BindingContext is IViewModelBase viewModelBase)
            {
                viewModelBase.Cancel();
            }
            if (popupPage.BindingContext is IDisposable disposable)
            {
                disposable.Dispose();
            }
            if (popupPage is IDisposable piDisposable)
            {
                piDisposable.Dispose();
            }
        }

        /// <summary>
        /// Wraps the deferred result function so the begin methods can return it without having
        /// started the wait.
        /// </summary>
        private class PopupShownResult<TOutput>
        {
            public Func<Task<TOutput>> PopupResultTask { get; set; }
        }
    }
}
