using MITAREL.Core.Abstractions.Interfaces;

namespace MITAREL.Core.Utilities;

/// <summary>
/// The main thread is the one whose synchronization context was current when the dispatcher was
/// created. Without such a context, the work runs on the calling thread; queued work then runs on
/// the thread pool.
/// </summary>
public class MitarelDispatcher : IMitarelDispatcher
{
    private readonly SynchronizationContext? _mainContext = SynchronizationContext.Current;

    public void BeginInvokeOnMainThread(Action action)
    {
        if (_mainContext is null)
        {
            ThreadPool.QueueUserWorkItem(_ => action());
            return;
        }

        _mainContext.Post(_ => action(), null);
    }

    public void Dispatch(Action action) => BeginInvokeOnMainThread(action);

    public Task InvokeOnMainThreadAsync(Action action)
        => InvokeOnMainThreadAsync(() =>
        {
            action();
            return Task.FromResult(true);
        });

    public Task InvokeOnMainThreadAsync(Func<Task> action)
        => InvokeOnMainThreadAsync(async () =>
        {
            await action();
            return true;
        });

    public Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        => InvokeOnMainThreadAsync(() => Task.FromResult(func()));

    public Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> action)
    {
        if (_mainContext is null || SynchronizationContext.Current == _mainContext)
        {
            return action();
        }

        var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        _mainContext.Post(async _ =>
        {
            try
            {
                completion.SetResult(await action());
            }
            catch (Exception exception)
            {
                completion.SetException(exception);
            }
        }, null);

        return completion.Task;
    }
}
