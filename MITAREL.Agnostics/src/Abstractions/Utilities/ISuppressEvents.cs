namespace MITAREL.Agnostics.Abstractions.Utilities;

/// <summary>
/// An object that ignores its own change events while the count of open suppression scopes is
/// above zero.
/// </summary>
public interface ISuppressEvents
{
    int SuppressedEvents { get; set; }
}
