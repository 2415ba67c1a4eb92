namespace MITAREL.Core.Abstractions.Interfaces;

/// <summary>
/// Runs work on the main (UI) thread.
/// </summary>
public interface IMitarelDispatcher
{
    /// <summary>
    /// Queues the action for the main thread and returns at once.
    /// </summary>
    void BeginInvokeOnMainThread(Action action);

    void Dispatch(Action action);

    Task InvokeOnMainThreadAsync(Action action);

    Task InvokeOnMainThreadAsync(Func<Task> action);

    Task<T> InvokeOnMainThreadAsync<T>(Func<T> func);

    Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> action);
}
