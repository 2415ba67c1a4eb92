namespace MITAREL.Agnostics.Abstractions.Utilities;

/// <summary>
/// One suppression scope: opening it raises the owner's count, disposing it lowers the count
/// again (once, however often it is disposed).
/// </summary>
public sealed class SuppressEventsDisposable : IDisposable
{
    private ISuppressEvents? _owner;

    public SuppressEventsDisposable(ISuppressEvents owner)
    {
        _owner = owner;
        _owner.SuppressedEvents++;
    }

    public void Dispose()
    {
        if (_owner is null)
        {
            return;
        }

        _owner.SuppressedEvents--;
        _owner = null;
    }
}
