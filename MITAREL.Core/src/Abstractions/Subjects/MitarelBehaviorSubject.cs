using System.Reactive.Subjects;
using MITAREL.Core.Abstractions.Interfaces;

namespace MITAREL.Core.Abstractions.Subjects;

/// <summary>
/// A subject that starts with a default value, holds the latest value and replays it to each new
/// observer.
/// </summary>
public class MitarelBehaviorSubject<T> : MitarelSubject<T>, IMitarelBehaviorSubject<T>
{
    protected readonly T _defaultValue;
    private readonly BehaviorSubject<T> _behaviorSubject;

    public MitarelBehaviorSubject(T defaultValue) : this(new BehaviorSubject<T>(defaultValue), defaultValue)
    {
    }

    private MitarelBehaviorSubject(BehaviorSubject<T> behaviorSubject, T defaultValue) : base(behaviorSubject, null)
    {
        _behaviorSubject = behaviorSubject;
        _defaultValue = defaultValue;
    }

    public T Value
    {
        get
        {
            lock (_syncRoot)
            {
                return IsDisposed ? _defaultValue : _behaviorSubject.Value;
            }
        }
    }

    protected bool ValueIsEqualTo(T value) => EqualityComparer<T>.Default.Equals(Value, value);
}
