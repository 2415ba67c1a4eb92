using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Utilities;

namespace MITAREL.Core.Abstractions.Interfaces;

/// <summary>
/// Starts jobs without making the caller wait, and runs work on the main (UI) thread.
/// A job started and forgotten never throws at the caller: its failure is logged.
/// </summary>
public interface IAsyncHelper
{
    /// <summary>
    /// The caller's name, when given, goes with the logged failure.
    /// </summary>
    TaskWrapper FireTaskAndForget(Func<Task> task, AsyncMode mode = AsyncMode.Default, string? callerName = null);

    TaskWrapper FireAndForget(Func<Task> task, CancellationToken cancellationToken = default, AsyncMode mode = AsyncMode.Default);

    TaskWrapper FireAndForget(Func<Task> task, AsyncMode mode);

    TaskWrapper FireAndForget(Action action, CancellationToken cancellationToken = default, AsyncMode mode = AsyncMode.Default);

    TaskWrapper FireAndForget(Action action, AsyncMode mode);

    /// <summary>
    /// Starts all jobs at once, in the given order.
    /// </summary>
    TaskWrapper FireTasksAndForget(IEnumerable<Func<Task>> tasks);

    TaskWrapper FireOnMainThreadAndForget(Action action);

    Task ExecuteDeferredTaskOnMainThreadAsync(Func<Task> task);

    Task ExecuteDeferredTaskOnMainThreadAsync(Action action);

    Task<T> ExecuteDeferredTaskOnMainThreadAsync<T>(Func<Task<T>> task);

    Task DelayAsync(TimeSpan delay, CancellationToken cancellationToken = default);

    Task DelayAsync(int milliseconds, CancellationToken cancellationToken = default);
}
