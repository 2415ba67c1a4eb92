using System.Collections;

namespace MITAREL.Agnostics.Collections.Concurrent;

/// <summary>
/// A list whose every operation takes one lock; enumeration walks a snapshot, so the list may be
/// changed while it is enumerated.
/// </summary>
public class ConcurrentList<T> : IList<T>, IReadOnlyList<T>
{
    private readonly List<T> _items;
    private readonly object _gate = new();

    public ConcurrentList()
    {
        _items = new List<T>();
    }

    public ConcurrentList(IEnumerable<T> items)
    {
        _items = new List<T>(items);
    }

    public int Count
    {
        get
        {
            lock (_gate)
            {
                return _items.Count;
            }
        }
    }

    public bool IsReadOnly => false;

    public T this[int index]
    {
        get
        {
            lock (_gate)
            {
                return _items[index];
            }
        }
        set
        {
            lock (_gate)
            {
                _items[index] = value;
            }
        }
    }

    public void Add(T item)
    {
        lock (_gate)
        {
            _items.Add(item);
        }
    }

    public void AddRange(IEnumerable<T> items)
    {
        lock (_gate)
        {
            _items.AddRange(items);
        }
    }

    /// <summary>
    /// Clears the list and adds the items under one lock, so no reader sees it half replaced.
    /// </summary>
    public void ReplaceWith(IEnumerable<T> items)
    {
        lock (_gate)
        {
            _items.Clear();
            _items.AddRange(items);
        }
    }

    public bool Remove(T item)
    {
        lock (_gate)
        {
            return _items.Remove(item);
        }
    }

    public void Clear()
    {
        lock (_gate)
        {
            _items.Clear();
        }
    }

    public bool Contains(T item)
    {
        lock (_gate)
        {
            return _items.Contains(item);
        }
    }

    public int IndexOf(T item)
    {
        lock (_gate)
        {
            return _items.IndexOf(item);
        }
    }

    public void Insert(int index, T item)
    {
        lock (_gate)
        {
            _items.Insert(index, item);
        }
    }

    public void RemoveAt(int index)
    {
        lock (_gate)
        {
            _items.RemoveAt(index);
        }
    }

    public void CopyTo(T[] array, int arrayIndex)
    {
        lock (_gate)
        {
            _items.CopyTo(array, arrayIndex);
        }
    }

    /// <summary>
    /// A read-only copy of the items held now; later changes to the list do not reach it.
    /// </summary>
    public IReadOnlyList<T> AsReadOnly()
    {
        lock (_gate)
        {
            return _items.ToList().AsReadOnly();
        }
    }

    public IEnumerator<T> GetEnumerator() => AsReadOnly().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
