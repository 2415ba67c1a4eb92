using System.Collections.Concurrent;

namespace MITAREL.Agnostics.Collections.Concurrent;

/// <summary>
/// An in-memory key/value cache shared between threads.
/// </summary>
public class MitarelMemoryCache<TKey, TValue> where TKey : notnull
{
    private readonly ConcurrentDictionary<TKey, TValue> _entries = new();

    public bool TryGetValue(TKey key, out TValue value) => _entries.TryGetValue(key, out value!);

    /// <summary>
    /// Adds the value for a new key; for a key already held, the update function decides what is
    /// kept, given the key and the value held.
    /// </summary>
    public TValue AddOrUpdate(TKey key, TValue value, Func<TKey, TValue, TValue> update)
        => _entries.AddOrUpdate(key, value, update);
}
