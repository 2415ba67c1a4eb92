using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using MITAREL.Core.Collections.Concurrent;

namespace MITAREL.Core.Extensions;

public static class ObservableExtensions
{
    /// <summary>
    /// Runs the job for every value; a new value cancels the job still running for the previous
    /// one and runs once it has ended. A failing job is traced and does not end the subscription.
    /// </summary>
    public static IDisposable SubscribeTask<T>(this IObservable<T> source, Func<T, CancellationToken, Task> onNext,
        CancellationToken cancellationToken = default)
        => source.SelectTask(async (value, token) =>
            {
                await onNext(value, token);
                return Unit.Default;
            }, cancellationToken)
            .Subscribe();

    /// <summary>
    /// Maps every value through the job and gives the job's results; a new value cancels the job
    /// still running for the previous one and starts once that job has ended, so the jobs never run
    /// side by side and only the latest value's result comes out.
    /// </summary>
    public static IObservable<TResult> SelectTask<T, TResult>(this IObservable<T> source,
        Func<T, CancellationToken, Task<TResult>> selector, CancellationToken cancellationToken = default)
        => Observable.Defer(() =>
        {
            var previousJob = Task.CompletedTask;
            return source
                .TakeWhile(_ => !cancellationToken.IsCancellationRequested)
                .Select(value => Observable.FromAsync(async token =>
                    {
                        var job = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
                        var previous = Interlocked.Exchange(ref previousJob, job.Task);
                        try
                        {
                            await previous;
                            using var linked = CancellationTokenSource.CreateLinkedTokenSource(token, cancellationToken);
                            linked.Token.ThrowIfCancellationRequested();
                            return await selector(value, linked.Token);
                        }
                        finally
                        {
                            job.SetResult();
                        }
                    })
                    .Catch<TResult, Exception>(exception =>
                    {
                        if (exception is not OperationCanceledException)
                        {
                            Trace.TraceError(exception.ToString());
                        }

                        return Observable.Empty<TResult>();
                    }))
                .Switch();
        });

    /// <summary>
    /// Hands every value to the job without holding up the producer; the jobs run one after
    /// another, in the order of the values. A failing job is traced and does not end the
    /// subscription.
    /// </summary>
    public static IDisposable AsyncSubscribe<T>(this IObservable<T> source, Func<T, Task> onNext)
        => source
            .ObserveOn(System.Reactive.Concurrency.TaskPoolScheduler.Default)
            .Select(value => Observable.FromAsync(() => onNext(value))
                .Catch<Unit, Exception>(exception =>
                {
                    Trace.TraceError(exception.ToString());
                    return Observable.Empty<Unit>();
                }))
            .Concat()
            .Subscribe();

    public static IDisposable AsyncSubscribe<T>(this IObservable<T> source, Action<T> onNext)
        => source.AsyncSubscribe(value =>
        {
            onNext(value);
            return Task.CompletedTask;
        });

    /// <summary>
    /// The first value the source gives.
    /// </summary>
    public static Task<T> ToTaskAsync<T>(this IObservable<T> source, CancellationToken cancellationToken = default)
        => source.FirstAsync().ToTask(cancellationToken);

    public static IObservable<T> MergeMany<T>(this IObservable<T> source, params IObservable<T>[] others)
        => source.Merge(Observable.Merge(others));

    /// <summary>
    /// Tells each change of the named property (and changes that name no property, which stand
    /// for all of them); without a name, every change.
    /// </summary>
    public static IObservable<EventPattern<PropertyChangedEventArgs>> GetPropertyChangedObservable(
        this INotifyPropertyChanged source, string? propertyName = null)
        => Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                handler => source.PropertyChanged += handler,
                handler => source.PropertyChanged -= handler)
            .Where(change => propertyName is null || string.IsNullOrEmpty(change.EventArgs.PropertyName)
                || change.EventArgs.PropertyName == propertyName);

    public static IObservable<EventPattern<NotifyCollectionChangedEventArgs>> GetCollectionChangedObservable<T>(
        this ConcurrentObservableList<T> source)
        => source.CollectionChangedObservable;
}
