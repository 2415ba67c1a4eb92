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

    /// <summary>
    /// Read without the notification lock: the inner subject guards its own value, and holding
    /// both locks (this one, then the subject's) deadlocks with a new observer that reads the value
    /// while the subject hands it the current one (the subject's lock, then this one). A disposed
    /// subject gives the default value.
    /// </summary>
    public T Value => _behaviorSubject.TryGetValue(out var value) ? value : _defaultValue;

    protected bool ValueIsEqualTo(T value) => EqualityComparer<T>.Default.Equals(Value, value);
}
