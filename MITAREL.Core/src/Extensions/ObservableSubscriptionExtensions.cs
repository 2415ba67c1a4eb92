using System.Reactive.Disposables;

namespace MITAREL.Core.Extensions;

public static class ObservableSubscriptionExtensions
{
    /// <summary>
    /// AsyncSubscribe whose subscription is kept in the given disposable, so disposing that ends it.
    /// </summary>
    public static IDisposable AsyncSubscribe<T>(this IObservable<T> source, Action<T> onNext, CompositeDisposable disposable)
    {
        var subscription = source.AsyncSubscribe(onNext);
        disposable.Add(subscription);

        return subscription;
    }
}
