namespace MITAREL.Agnostics.Abstractions.Utilities;

/// <summary>
/// A flag read and written atomically, so threads see each other's writes without a lock.
/// </summary>
public sealed class InterlockedBool
{
    private int _value;

    public InterlockedBool(bool value)
    {
        _value = value ? 1 : 0;
    }

    public bool Value
    {
        get => Volatile.Read(ref _value) == 1;
        set => Interlocked.Exchange(ref _value, value ? 1 : 0);
    }
}
