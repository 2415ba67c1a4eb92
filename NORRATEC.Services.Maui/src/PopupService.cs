/*
 * Shows popup pages for view models on the Mopups popup stack, hands back each popup's result, and
 * closes and disposes popups. Every public show overload runs through InternalBeginShowPopupAsync.
 * That method calls TryPushPopupAsync, which resolves the page wrapper, asks
 * PopupSemaphoresProvider whether the popup may appear, takes a cached page or builds one,
 * initializes its view model and pushes it. The result comes back as a deferred function that
 * awaits the page's closing task and then closes the page. The static CachedPopups map is shared
 * by every PopupService instance, and pages marked ShouldReusePopup stay in it and are never
 * disposed.
 */
using System.Diagnostics;
using System.Text;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Services.Maui.Helpers;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;
using Mopups.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;

namespace NORRATEC.Services.Maui;

public class PopupService : IPopupService
{
    private readonly IPopupNavigation _popupNavigation;
    private readonly IViewModelService _viewModelService;
    private readonly IMitarelDispatcher _dispatcher;
    private readonly IMitarelLogger _logger;
    private readonly PopupSemaphoresProvider _popupSemaphoresProvider;
    private readonly IPageResolver _pageResolver;

    /// <summary>
    /// Maps page Id to a weak reference. It is only filled while a debugger is attached and only
    /// for pages that are not reused, and entries are never removed here. The push log reads it to
    /// show whether discarded pages have been collected.
    /// </summary>
    private readonly Dictionary<Guid, WeakReference> _popupPages = new();

    /// <summary>
    /// Keyed by concrete page type, so it holds at most one instance per popup type. PreloadPopup
    /// fills it, and so does TryPushPopupAsync for pages with ShouldReusePopup.
    /// </summary>
    private static readonly Dictionary<Type, NorratecPopupPageBase> CachedPopups = new();

    public PopupService(
        IPopupNavigation popupNavigation,
        IViewModelService viewModelService,
        IMitarelDispatcher dispatcher,
        IMitarelLogger logger,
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

    /// <summary>
    /// The single-type-argument call binds to the parameterless overload with TOutput set to
    /// object, because TViewModel is not known to implement IInitializeWith&lt;object&gt;. The
    /// output is discarded once the popup closes.
    /// </summary>
    public async Task ShowPopupAsync<TViewModel>() where TViewModel : class, INorratecCommonPopupViewModel
    {
        await ShowPopupAsync<TViewModel, object>();
    }

    public async Task ShowPopupAsync<TViewModel, TParam>(TParam initializeParameter = default)
        where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
    {
        // Awaits until the popup closes and discards its object-typed result.
        await InternalShowPopupWithParamAsync<TViewModel, TParam, object>(initializeParameter);
    }

    public async Task<TOutput> ShowPopupAsync<TViewModel, TParam, TOutput>(TParam initializeParameter = default)
        where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
    {
        return await InternalShowPopupWithParamAsync<TViewModel, TParam, TOutput>(initializeParameter);
    }

    /// <summary>
    /// No view-model accessor is passed here, so only IInitialize-style initialization can run on
    /// the view model.
    /// </summary>
    public async Task<TOutput> ShowPopupAsync<TViewModel, TOutput>() where TViewModel : class, INorratecCommonPopupViewModel
    {
        return await InternalShowPopupAsync<TViewModel, object, TOutput>();
    }

    /// <summary>
    /// Returns as soon as the popup is pushed. The caller invokes the returned function to await
    /// the result. That invocation also starts the wait whose finally block closes the popup.
    /// </summary>
    public async Task<Func<Task<TOutput>>> BeginShowPopupAsync<TViewModel, TParam, TOutput>(TParam initializeParameter = default, CancellationToken cancellationToken = default,
        bool cancelResultTask = true)
        where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
    {
        var result = await InternalBeginShowPopupWithParamAsync<TViewModel, TParam, TOutput>(cancellationToken, cancelResultTask, initializeParameter);
        return result.PopupResultTask;
    }

    public async Task<Func<Task<TOutput>>> BeginShowPopupAsync<TViewModel, TOutput>(CancellationToken cancellationToken = default, bool cancelResultTask = true)
        where TViewModel : class, INorratecCommonPopupViewModel
    {
        var result = await InternalBeginShowPopupAsync<TViewModel, object, TOutput>(cancellationToken, cancelResultTask);
        return result.PopupResultTask;
    }

    /// <summary>
    /// Matches by exact runtime type against the wrapper's ReturnType and takes the first match on
    /// the stack. If no page matches, it returns without doing anything.
    /// </summary>
    public async Task ClosePopupAsync<TViewModel>(bool animate = true) where TViewModel : class, INorratecCommonPopupViewModel
    {
        var popupWrapper = _pageResolver.GetPopupWrapper<TViewModel>();

        if (_popupNavigation.PopupStack.FirstOrDefault(popup => popup.GetType() == popupWrapper.ReturnType)
            is not NorratecPopupPageBase popupPage) return;

        await PopPopupAsync(popupPage, animate);
    }

    public async Task CloseAllPopupsAsync(bool animate = true)
    {
        // The stack is copied into a list in reverse order before popping. This way, removing
        // pages does not change the sequence being enumerated.
        foreach (var popupPage in _popupNavigation.PopupStack.OfType<NorratecPopupPageBase>().Reverse().ToList())
        {
            await PopPopupAsync(popupPage, animate);
        }
    }

    /// <summary>
    /// Builds the page ahead of time and caches it. Because Dictionary.Add throws when the type is
    /// already cached, a second preload of the same type is logged through the catch and the new
    /// page is left out of the cache.
    /// </summary>
    public void PreloadPopup<T>() where T : class, IViewModelBase
    {
        try
        {
            var popupPage = _pageResolver.GetPopupWrapper<T>().CreatePopup();

            CachedPopups.Add(popupPage.GetType(), popupPage);

            // Set handler for popup
            // Needs to be set previously to any size operation.
            popupPage.Handler = popupPage.ToHandler(Application.Current!.Handler.MauiContext!);

            // Generate arrangement and size
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Converts pixels to device-independent units: for example, 1080 px at density 2.75
            // gives about 392.7 units of width.
            var displayWidth = mainDisplayInfo.Width / mainDisplayInfo.Density;
            var displayHeight = mainDisplayInfo.Height / mainDisplayInfo.Density;

            popupPage.Measure(displayWidth, displayHeight);
            popupPage.Arrange(new Rect(0, 0, displayWidth, displayHeight));
        }
        catch (Exception e)
        {
            _logger.Error(e);
        }
    }

    /// <summary>
    /// Pops the page only if this exact instance is still on the stack. When the finally block in
    /// WaitUntilPopupClosesAsync reaches a page that was already removed, for example by
    /// CloseAllPopupsAsync, the call only logs.
    /// </summary>
    private async Task ClosePopupAsync<TPopup>(TPopup popupPage, bool animate = true) where TPopup : NorratecPopupPageBase
    {
        if (!_popupNavigation.PopupStack.Any(popup => popup == popupPage))
        {
            _logger.Information("There is no popup page matching reference for type: " + popupPage.GetType().FullName);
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
        // The accessor returns the page's typed ViewModel when the page is a
        // NorratecPopupPageBase<TViewModel, TOutput>, and null for any other page.
        return await InternalShowPopupAsync<TViewModel, TParam, TOutput>(initializeParameter, cancellationToken, cancelResultTask,
            null, true, popupPage => popupPage is NorratecPopupPageBase<TViewModel, TOutput> popup ? popup.ViewModel : null);
    }

    private async Task<TOutput> InternalShowPopupAsync<TViewModel, TParam, TOutput>(
        TParam initializeParameter = default,
        CancellationToken cancellationToken = default,
        bool cancelResultTask = true,
        Func<NorratecPopupPageBase>? popupFactory = null,
        bool invokeFactoryOnMainThread = true,
        Func<NorratecPopupPageBase, IInitializeWith<TParam>?>? getInitializableWithParamViewModel = null)
        where TViewModel : class, INorratecCommonPopupViewModel
    {
        var popupShownResult = await InternalBeginShowPopupAsync<TViewModel, TParam, TOutput>(cancellationToken, cancelResultTask,
            initializeParameter, popupFactory, invokeFactoryOnMainThread, getInitializableWithParamViewModel);

        // Invokes the deferred function at once, so the show and the wait for the result happen in
        // one call.
        return await popupShownResult.PopupResultTask();
    }

    private async Task<PopupShownResult<TOutput>> InternalBeginShowPopupWithParamAsync<TViewModel, TParam, TOutput>(
        CancellationToken cancellationToken,
        bool cancelResultTask,
        TParam initializeParameter)
        where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
    {
        var popupShownResult = await InternalBeginShowPopupAsync<TViewModel, TParam, TOutput>(cancellationToken, cancelResultTask,
            initializeParameter, null, true, popupPage => popupPage is NorratecPopupPageBase<TViewModel, TOutput> popup ? popup.ViewModel : null);

        return popupShownResult;
    }

    private async Task<PopupShownResult<TOutput>> InternalBeginShowPopupAsync<TViewModel, TParam, TOutput>(
        CancellationToken cancellationToken,
        bool cancelResultTask,
        TParam initializeParameter = default,
        Func<NorratecPopupPageBase>? popupFactory = null,
        bool invokeFactoryOnMainThread = true,
        Func<NorratecPopupPageBase, IInitializeWith<TParam>?>? getInitializableWithParamViewModel = null)
        where TViewModel : class, INorratecCommonPopupViewModel
    {
        var popupPage = await TryPushPopupAsync<TViewModel, TParam>(
            popupFactory,
            initializeParameter,
            invokeFactoryOnMainThread,
            getInitializableWithParamViewModel);

        // A null page means the semaphore check refused the popup. In that case the deferred
        // function completes immediately with default(TOutput).
        return popupPage == null
            ? new PopupShownResult<TOutput>
            {
                PopupResultTask = () => Task.FromResult<TOutput>(default!),
            }
            : new PopupShownResult<TOutput>
            {
                PopupResultTask = () => WaitUntilPopupClosesAsync<NorratecPopupPageBase<TOutput>, TOutput>(popupPage as NorratecPopupPageBase<TOutput>,
                    cancellationToken, cancelResultTask),
            };
    }

    /// <summary>
    /// The finally block runs after a normal result, a cancellation or an exception. Each of these
    /// paths closes the popup through the stack-checking ClosePopupAsync.
    /// </summary>
    private async Task<TOutput> WaitUntilPopupClosesAsync<TPopup, TOutput>(TPopup popupPage,
        CancellationToken cancellationToken, bool cancelResultTask)
        where TPopup : NorratecPopupPageBase<TOutput>
    {
        try
        {
            // The cancellable wait is used only when a real token is supplied and cancelResultTask
            // is set. A token cancelled before or during the wait gives a cancelled task,
            // while the popup stays on the stack until the finally block closes it.
            if (cancelResultTask && cancellationToken != CancellationToken.None)
            {
                return await popupPage.PageClosingTaskCompletionSource.Task.WaitAsync(cancellationToken);
            }

            return await popupPage.PageClosingTaskCompletionSource.Task;
        }
        finally
        {
            await ClosePopupAsync(popupPage);
        }
    }

    private async Task<NorratecPopupPageBase?> TryPushPopupAsync<TViewModel, TParam>(
        Func<NorratecPopupPageBase> popupFactory = default,
        TParam initializeParameter = default,
        bool invokeFactoryOnMainThread = true,
        Func<NorratecPopupPageBase, IInitializeWith<TParam>?> getInitializableWithParamViewModel = default)
        where TViewModel : class, INorratecCommonPopupViewModel
    {
        var popupFactoryWrapper = _pageResolver.GetPopupWrapper<TViewModel>();
        // Every show path shown here passes a null factory, so the wrapper's CreatePopup is used
        // in each case.
        popupFactory ??= popupFactoryWrapper.CreatePopup;

        var result = await _popupSemaphoresProvider.ShouldShowPopupAsync(popupFactoryWrapper.ReturnType, initializeParameter);
        // A refusal returns null before any page is created. popupInfo can still be null on
        // success, which the later null check allows for.
        if (!result.TryGetData(out var popupInfo))
        {
            return null;
        }

        try
        {
            // Get Popup
            if (!CachedPopups.TryGetValue(popupFactoryWrapper.ReturnType, out var popupPage))
            {
                // Creation is dispatched to the main thread unless the caller opts out.
                popupPage = invokeFactoryOnMainThread
                    ? await _dispatcher.InvokeOnMainThreadAsync<NorratecPopupPageBase>(popupFactory)
                    : popupFactory();

                if (popupPage.ShouldReusePopup)
                {
                    // TryAdd leaves an existing entry untouched instead of throwing.
                    CachedPopups.TryAdd(popupPage.GetType(), popupPage);
                }
            }

            // Save created instance of the popup
            if (popupInfo != null)
                popupInfo.PopupPage = popupPage;

            // Saves created instance of the popup to test memory leak mitigation
            if (Debugger.IsAttached && popupPage is { ShouldReusePopup: false })
            {
                _popupPages.Add(popupPage.Id, new WeakReference(popupPage));
            }

            // Initializes popup viewmodel
            InitializePopup(popupPage, initializeParameter, getInitializableWithParamViewModel);

            // Push popup
            await PushPopupAsync(popupPage);

            return popupPage;
        }
        catch
        {
            // Any failure after the semaphore check passes popupInfo to ClearPopupReference and
            // then rethrows.
            _popupSemaphoresProvider.ClearPopupReference(popupInfo);
            throw;
        }
    }

    private void InitializePopup<TPopup, TParam>(TPopup popupPage, TParam initializeParameter, Func<TPopup, IInitializeWith<TParam>?> getInitializableWithParamViewModel)
        where TPopup : NorratecPopupPageBase
    {
        // Parameterless initialization runs first, then parameter initialization. The second step
        // is skipped when the parameter is null, such as the default of a reference type, or when
        // no accessor was given.
        if (popupPage.BindingContext is IInitialize initialize)
        {
            _viewModelService.InitializeViewModel(initialize);
        }

        if (initializeParameter != null && getInitializableWithParamViewModel != null)
        {
            _viewModelService.InitializeViewModel(getInitializableWithParamViewModel(popupPage), initializeParameter);
        }
    }

    private async Task PushPopupAsync<TPopup>(TPopup popupPage) where TPopup : NorratecPopupPageBase
    {
        await _popupNavigation.PushAsync(popupPage);

        // The provider is notified only after PushAsync completes. If the push throws, the catch
        // in TryPushPopupAsync clears the reference instead.
        _popupSemaphoresProvider.OnPopupPushed(popupPage);

        if (Debugger.IsAttached)
        {
            // Debug-only report listing the pushed page and the alive state of every tracked page.
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"\nPopup Pushed: {popupPage.GetType().Name} - Id: {popupPage.Id}\n");
            foreach (var popup in _popupPages)
            {
                stringBuilder.Append($"IsAlive: {popup.Value.IsAlive} - Target: {popup.Value.Target?.GetType().Name} - Id: {popup.Key}\n");
            }

            _logger.Debug(stringBuilder.ToString());
        }
    }

    private async Task PopPopupAsync<TPopup>(TPopup popupPage, bool animate = true) where TPopup : NorratecPopupPageBase
    {
        // Steps run in this order: remove from the stack, notify the provider, dispose, and then,
        // only for non-animated removal, set the default closing and closed results.
        await _popupNavigation.RemovePageAsync(popupPage, animate);

        _popupSemaphoresProvider.OnPopupPopped(popupPage);

        DisposePopupPage(popupPage);

        if (!animate)
        {
            popupPage.SetDefaultClosingResult();
            popupPage.SetDefaultClosedResult();
        }
    }

    private static void DisposePopupPage<TPopup>(TPopup popupPage) where TPopup : NorratecPopupPageBase
    {
        // Reused pages skip all disposal so the cached instance stays usable for the next show.
        if (popupPage.ShouldReusePopup)
            return;
        
        // The view model is cancelled, then disposed if it implements IDisposable, and only then
        // is the page itself disposed.
        if (popupPage.BindingContext is IViewModelBase viewModel)
        {
            viewModel.Cancel();
        }

        if (popupPage.BindingContext is IDisposable bindingContext)
        {
            bindingContext.Dispose();
        }

        popupPage.Dispose();
    }

    private class PopupShownResult<TOutput>
    {
        /// <summary>
        /// Holds the wait as a function, so nothing waits on the popup until the caller invokes it.
        /// </summary>
        public Func<Task<TOutput>> PopupResultTask { get; set; }
    }
}
