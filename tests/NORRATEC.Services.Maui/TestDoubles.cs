/*
 * Supplies the collaborators for the PageResolver and PopupService tests: a container backed by a
 * dictionary of factories, a popup stack backed by a list that logs pushes and removals, a
 * dispatcher that runs work inline, a logger that records messages, view models that record calls,
 * and a view-model service that initializes at once. Everything runs on the calling thread, so the
 * order of pushes, removals and view model calls is fixed, and tests can assert exact sequences.
 */
using Microsoft.Extensions.DependencyInjection;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Utilities;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using Mopups.Events;
using Mopups.Interfaces;
using Mopups.Pages;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

namespace Tests.NORRATEC.Services.Maui;

/// <summary>
/// Resolves the types it was given factories for.
/// </summary>
internal sealed class TestServiceContainer : IMitarelServiceContainer
{
    /// <summary>
    /// Keyed by the exact type passed to Add; adding the same type again replaces the earlier
    /// factory.
    /// </summary>
    private readonly Dictionary<Type, Func<object>> _factories = new();

    public TestServiceContainer Add<T>(Func<T> factory) where T : class
    {
        _factories[typeof(T)] = factory;
        return this;
    }

    /// <summary>
    /// An unregistered type makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public T ResolveService<T>() => (T)_factories[typeof(T)]();

    public Task<T> ResolveServiceAsync<T>() => Task.FromResult(ResolveService<T>());

    public IEnumerable<T> ResolveServices<T>() => [ResolveService<T>()];

    /// <summary>
    /// Checks registration first, so an unregistered type gives an empty sequence instead of an
    /// exception.
    /// </summary>
    public IEnumerable<T> ResolveServicesOrEmpty<T>() => _factories.ContainsKey(typeof(T)) ? ResolveServices<T>() : [];

    public T ResolveOrDefault<T>(T defaultValue = default!) => _factories.ContainsKey(typeof(T)) ? ResolveService<T>() : defaultValue;

    public void RegisterServices<TContainer>(TContainer container, IServiceCollection serviceCollection = null!) where TContainer : class, IDisposable
    {
    }

    public void Release()
    {
    }

    public void Dispose()
    {
    }
}

/// <summary>
/// The popup stack as a list; pushes and removals are recorded in order.
/// </summary>
internal sealed class TestPopupNavigation : IPopupNavigation
{
    /// <summary>
    /// The bottom of the stack is at index 0 and the top is last.
    /// </summary>
    private readonly List<PopupPage> _stack = new();

    public List<string> Log { get; } = new();

    public event EventHandler<PopupNavigationEventArgs>? Pushed;

    public event EventHandler<PopupNavigationEventArgs>? Popped;

    /// <summary>
    /// Returns a copy, so a caller keeps a snapshot while later pushes and removals change the
    /// list.
    /// </summary>
    public IReadOnlyList<PopupPage> PopupStack => _stack.ToArray();

    public Task PushAsync(PopupPage page, bool animate = true)
    {
        _stack.Add(page);
        Log.Add($"push {page.GetType().Name}");
        Pushed?.Invoke(this, new PopupNavigationEventArgs(page, animate));
        return Task.CompletedTask;
    }

    /// <summary>
    /// An empty stack makes the index throw ArgumentOutOfRangeException.
    /// </summary>
    public Task PopAsync(bool animate = true) => RemovePageAsync(_stack[^1], animate);

    public async Task PopAllAsync(bool animate = true)
    {
        // Walks a reversed copy, so the top popup goes first and RemovePageAsync can change the
        // list during the loop.
        foreach (var page in Enumerable.Reverse(_stack.ToArray()))
        {
            await RemovePageAsync(page, animate);
        }
    }

    public Task RemovePageAsync(PopupPage page, bool animate = true)
    {
        // List.Remove does nothing for a page that is not on the stack, but the removal is still
        // logged and Popped is still raised.
        _stack.Remove(page);
        Log.Add($"remove {page.GetType().Name}");
        Popped?.Invoke(this, new PopupNavigationEventArgs(page, animate));
        return Task.CompletedTask;
    }

    /// <summary>
    /// Always reports the back button as not handled.
    /// </summary>
    public Task<bool> HandleBackButtonAsync() => Task.FromResult(false);
}

/// <summary>
/// Runs dispatched work at once on the calling thread.
/// </summary>
internal sealed class ImmediateDispatcher : IMitarelDispatcher
{
    /// <summary>
    /// Work runs inline, so its exceptions reach the caller directly instead of being posted
    /// elsewhere.
    /// </summary>
    public void BeginInvokeOnMainThread(Action action) => action();

    public void Dispatch(Action action) => action();

    public Task InvokeOnMainThreadAsync(Action action)
    {
        action();
        return Task.CompletedTask;
    }

    public Task InvokeOnMainThreadAsync(Func<Task> action) => action();

    public Task<T> InvokeOnMainThreadAsync<T>(Func<T> func) => Task.FromResult(func());

    public Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> action) => action();
}

internal sealed class TestLogger : IMitarelLogger
{
    public List<string> Messages { get; } = new();

    /// <summary>
    /// Only the exception's message is kept; the optional message argument is dropped.
    /// </summary>
    public void Error(Exception exception, string? message = null) => Messages.Add(exception.Message);

    public void Warning(string message) => Messages.Add(message);

    public void Information(string message) => Messages.Add(message);

    public void Debug(string message) => Messages.Add(message);
}

/// <summary>
/// A view model that records what the services asked of it.
/// </summary>
internal class TestViewModel : IViewModelBase, INorratecCommonPopupViewModel, IInitialize, IInitializeWith<string>, IDisposable
{
    /// <summary>
    /// The order of this list lets tests assert the exact sequence of initialize, cancel and
    /// dispose calls.
    /// </summary>
    public List<string> Calls { get; } = new();

    public bool IsPopupClosing { get; set; }

    public bool HasPopupAppeared { get; set; }

    /// <summary>
    /// Set by the popup's SetClosePopup to the page's close handler.
    /// </summary>
    public Action<string?>? ClosePopup { get; set; }

    public Task InitializeAsync()
    {
        Calls.Add("initialize");
        return Task.CompletedTask;
    }

    public Task InitializeAsync(string parameter)
    {
        Calls.Add($"initialize {parameter}");
        return Task.CompletedTask;
    }

    public Task OnNavigatedAsync()
    {
        Calls.Add("navigated");
        return Task.CompletedTask;
    }

    public Task OnBackNavigatedAsync()
    {
        Calls.Add("back navigated");
        return Task.CompletedTask;
    }

    public void Cancel() => Calls.Add("cancel");

    public void Dispose() => Calls.Add("dispose");
}

/// <summary>
/// A separate type, so it can have its own mapping while keeping the recording behaviour.
/// </summary>
internal sealed class OtherViewModel : TestViewModel;

internal class TestPopup(TestViewModel viewModel) : NorratecPopupPageBase<TestViewModel, string?>(viewModel)
{
    /// <summary>
    /// Connects the view model's close action to the page, so calling ClosePopup on the view model
    /// closes the popup with that result.
    /// </summary>
    protected override void SetClosePopup() => ViewModel.ClosePopup = OnPopupViewModelClose;
}

internal sealed class TestPage<TViewModel>(TViewModel viewModel) : NorratecPage<TViewModel>(viewModel)
    where TViewModel : class, IViewModelBase;

internal sealed class ShellTestViewModel : IShellViewModelBase
{
    public bool ViewModelCreatedCalled { get; private set; }

    public Task OnNavigatedAsync() => Task.CompletedTask;

    public void Cancel()
    {
    }

    /// <summary>
    /// Records that the call happened, so a test can check it.
    /// </summary>
    public void CallViewModelCreated() => ViewModelCreatedCalled = true;
}

internal sealed class ShellTestPage : ContentPage;

/// <summary>
/// Initializes the view model at once, so the order of calls can be checked.
/// </summary>
internal sealed class RecordingViewModelService : IViewModelService
{
    /// <summary>
    /// Calls InitializeAsync at once and wraps the task. TestViewModel completes synchronously, so
    /// its initialization entries are in Calls before ShowPopupAsync returns.
    /// </summary>
    public TaskWrapper InitializeViewModel<TViewModel, TParam>(TViewModel viewModel, TParam parameter)
        where TViewModel : class, IInitializeWith<TParam>
        => new(viewModel.InitializeAsync(parameter));

    public TaskWrapper InitializeViewModel<TViewModel>(TViewModel viewModel)
        where TViewModel : class, IInitialize
        => new(viewModel.InitializeAsync());
}
