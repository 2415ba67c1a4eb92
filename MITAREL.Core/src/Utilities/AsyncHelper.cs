/*
 * Starts jobs in a chosen mode and wraps each one so its failures are logged rather than thrown.
 * Every fire-and-forget overload goes through Start, which picks the main context, the thread pool
 * or the calling thread. ObserveAsync then awaits the job, drops cancellations and logs other
 * exceptions. The deferred main-thread methods post the job to the captured context and hand its
 * outcome back through a TaskCompletionSource.
 */
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Utilities;

namespace MITAREL.Core.Utilities;

/// <summary>
/// The main thread is the one whose synchronization context was current when the helper was
/// created (the app builds its services on the main thread). Without such a context, work for the
/// main thread runs on the calling thread.
/// </summary>
public class AsyncHelper : IAsyncHelper
{
    private readonly IMitarelLogger? _logger;
    private readonly SynchronizationContext? _mainContext;

    public AsyncHelper(IMitarelLogger? logger = null)
    {
        _logger = logger;
        _mainContext = SynchronizationContext.Current;
    }

    public TaskWrapper FireTaskAndForget(Func<Task> task, AsyncMode mode = AsyncMode.Default, string? callerName = null)
        => Start(task, mode, CancellationToken.None, callerName);

    public TaskWrapper FireAndForget(Func<Task> task, CancellationToken cancellationToken = default, AsyncMode mode = AsyncMode.Default)
        => Start(task, mode, cancellationToken);

    public TaskWrapper FireAndForget(Func<Task> task, AsyncMode mode)
        => Start(task, mode, CancellationToken.None);

    public TaskWrapper FireAndForget(Action action, CancellationToken cancellationToken = default, AsyncMode mode = AsyncMode.Default)
        => Start(ToTask(action), mode, cancellationToken);

    public TaskWrapper FireAndForget(Action action, AsyncMode mode)
        => Start(ToTask(action), mode, CancellationToken.None);

    /// <summary>
    /// Each job starts in default mode. Because every observed task swallows its failure, the
    /// wrapper completes once all the jobs have ended.
    /// </summary>
    public TaskWrapper FireTasksAndForget(IEnumerable<Func<Task>> tasks)
        => new(Task.WhenAll(tasks.Select(task => Start(task, AsyncMode.Default, CancellationToken.None).Task)));

    public TaskWrapper FireOnMainThreadAndForget(Action action)
        => Start(ToTask(action), AsyncMode.MainThread, CancellationToken.None);

    public Task ExecuteDeferredTaskOnMainThreadAsync(Func<Task> task)
        => ExecuteDeferredTaskOnMainThreadAsync(async () =>
        {
            await task();
            return true;
        });

    public Task ExecuteDeferredTaskOnMainThreadAsync(Action action)
        => ExecuteDeferredTaskOnMainThreadAsync(ToTask(action));

    public Task<T> ExecuteDeferredTaskOnMainThreadAsync<T>(Func<Task<T>> task)
    {
        // With no context, or when already on it, the job runs directly, so its part before the
        // first await runs before this returns.
        if (_mainContext is null || SynchronizationContext.Current == _mainContext)
        {
            return task();
        }

        // Continuations of the returned task run asynchronously instead of inline inside SetResult
        // on the main thread.
        var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        // The try also catches a job that throws before its first await, so every failure reaches
        // the returned task.
        _mainContext.Post(async _ =>
        {
            try
            {
                completion.SetResult(await task());
            }
            catch (Exception exception)
            {
                completion.SetException(exception);
            }
        }, null);

        return completion.Task;
    }

    public Task DelayAsync(TimeSpan delay, CancellationToken cancellationToken = default)
        => Task.Delay(delay, cancellationToken);

    public Task DelayAsync(int milliseconds, CancellationToken cancellationToken = default)
        => Task.Delay(milliseconds, cancellationToken);

    private TaskWrapper Start(Func<Task> task, AsyncMode mode, CancellationToken cancellationToken, string? callerName = null)
    {
        // An already cancelled token means the job never runs; otherwise the token is passed only
        // to Task.Run, not to the job.
        if (cancellationToken.IsCancellationRequested)
        {
            return new TaskWrapper(Task.CompletedTask);
        }

        // Any mode other than MainThread and NewThread, such as Default or CapturedContext, starts
        // the job on the calling thread.
        var running = mode switch
        {
            AsyncMode.MainThread => ExecuteDeferredTaskOnMainThreadAsync(task),
            AsyncMode.NewThread => Task.Run(task, cancellationToken),
            _ => StartHere(task),
        };

        // Only CapturedContext resumes the observer on the caller's context.
        return new TaskWrapper(ObserveAsync(running, mode == AsyncMode.CapturedContext, callerName));
    }

    private async Task ObserveAsync(Task running, bool continueOnCapturedContext, string? callerName)
    {
        try
        {
            await running.ConfigureAwait(continueOnCapturedContext);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception exception)
        {
            // With no logger the failure is dropped; callerName is passed as the log message.
            _logger?.Error(exception, callerName);
        }
    }

    /// <summary>Starts the job on the calling thread; what it throws before its first await is observed like the rest.</summary>
    private static Task StartHere(Func<Task> task)
    {
        try
        {
            return task();
        }
        catch (Exception exception)
        {
            return Task.FromException(exception);
        }
    }

    /// <summary>
    /// The action runs only when the returned function is called, so in default mode it runs
    /// synchronously on the caller's thread.
    /// </summary>
    private static Func<Task> ToTask(Action action) => () =>
    {
        action();
        return Task.CompletedTask;
    };
}
