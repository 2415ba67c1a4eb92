using System.Reactive.Subjects;
using MITAREL.Core.Abstractions.Interfaces;

namespace MITAREL.Core.Abstractions.Subjects;

/// <summary>
/// A subject whose notifications are serialized by one lock, so producers on several threads never
/// reach an observer at the same time. Subjects that must notify in one order with other objects
/// can share their lock (syncRoot).
/// </summary>
public class MitarelSubject<T> : IMitarelSubject<T>, IDisposable
{
    private readonly ISubject<T> _subject;
    protected readonly object _syncRoot;
    private bool _isDisposed;

    public MitarelSubject(object? syncRoot = null) : this(new Subject<T>(), syncRoot)
    {
    }

    protected MitarelSubject(ISubject<T> subject, object? syncRoot)
    {
        _subject = subject;
        _syncRoot = syncRoot ?? new object();
    }

    public bool IsDisposed => _isDisposed;

    public virtual void OnNext(T value) => SynchronizedOnNext(value);

    public virtual void OnError(Exception error)
    {
        lock (_syncRoot)
        {
            _subject.OnError(error);
        }
    }

    public virtual void OnCompleted()
    {
        lock (_syncRoot)
        {
            _subject.OnCompleted();
        }
    }

    public IDisposable Subscribe(IObserver<T> observer) => _subject.Subscribe(observer);

    /// <summary>
    /// Pushes the value under the lock, without the checks an override of OnNext adds.
    /// </summary>
    protected virtual void SynchronizedOnNext(T value)
    {
        lock (_syncRoot)
        {
            if (_isDisposed)
            {
                return;
            }

            _subject.OnNext(value);
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        lock (_syncRoot)
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            if (disposing)
            {
                (_subject as IDisposable)?.Dispose();
            }
        }
    }
}
