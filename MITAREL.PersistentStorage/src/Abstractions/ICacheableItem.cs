namespace MITAREL.PersistentStorage.Abstractions;

/// <summary>
/// A record the cache service may store: one collection per record type.
/// </summary>
public interface ICacheableItem
{
}
