namespace MITAREL.Core.Abstractions.Interfaces;

/// <summary>
/// A subject: observers subscribe to it and producers push values into it.
/// </summary>
public interface IMitarelSubject<T> : IObservable<T>, IObserver<T>
{
}
