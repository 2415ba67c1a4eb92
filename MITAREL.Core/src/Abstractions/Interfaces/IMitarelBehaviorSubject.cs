namespace MITAREL.Core.Abstractions.Interfaces;

/// <summary>
/// A subject that holds its latest value and gives it to each new observer.
/// </summary>
public interface IMitarelBehaviorSubject<T> : IMitarelSubject<T>
{
    T Value { get; }
}
