namespace MITAREL.Agnostics.Abstractions;

/// <summary>
/// Async helpers that need no service: moving work off the calling thread and waiting.
/// </summary>
public static class AsyncStatics
{
    /// <summary>
    /// Runs the job on the thread pool, so the caller's thread (often the main thread) does not
    /// run any of it.
    /// </summary>
    public static Task<T> ExecuteTaskOnThreadPoolAsync<T>(Func<Task<T>> task) => Task.Run(task);

    public static Task ExecuteTaskOnThreadPoolAsync(Func<Task> task) => Task.Run(task);

    public static Task DelayAsync(int milliseconds, CancellationToken cancellationToken = default)
        => Task.Delay(milliseconds, cancellationToken);

    public static Task DelayAsync(TimeSpan delay, CancellationToken cancellationToken = default)
        => Task.Delay(delay, cancellationToken);
}
