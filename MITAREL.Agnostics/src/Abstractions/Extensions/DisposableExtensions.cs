using System.Reactive.Disposables;

namespace MITAREL.Agnostics.Abstractions.Extensions;

public static class DisposableExtensions
{
    /// <summary>
    /// Adds the disposable to the composite, so it is disposed with it.
    /// </summary>
    public static T DisposeWith<T>(this T disposable, CompositeDisposable compositeDisposable)
        where T : IDisposable
    {
        compositeDisposable.Add(disposable);

        return disposable;
    }
}
