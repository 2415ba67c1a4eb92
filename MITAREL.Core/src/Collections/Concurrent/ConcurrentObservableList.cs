/*
 * Keeps a List<T> behind one lock and reports changes through INotifyCollectionChanged,
 * INotifyPropertyChanged and an Rx observable of the collection events. Each mutator changes the
 * list under the lock and records the index and items it needs. It then calls OnCollectionChanged
 * outside the lock, which raises Count (when it changed), the indexer name, and finally
 * CollectionChanged, all on the mutating thread. Synchronize is built from Remove, IndexOf and
 * Insert and takes the lock per step, not for the whole pass.
 */
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Linq;

namespace MITAREL.Core.Collections.Concurrent;

/// <summary>
/// A list that tells its observers of every change (for bindings) and takes one lock for every
/// operation. Observers are told after the lock is released; enumeration walks a snapshot.
/// </summary>
public class ConcurrentObservableList<T> : IList<T>, IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
{
    /// <summary>
    /// The property name raised with every change, so bindings to the indexer re-read their values.
    /// </summary>
    private const string IndexerName = "Item[]";

    private readonly List<T> _items;
    private readonly object _gate = new();

    public ConcurrentObservableList() : this(null)
    {
    }

    public ConcurrentObservableList(IEnumerable<T>? items)
    {
        // The given items are copied, so later changes to that sequence do not reach this list.
        _items = items is null ? new List<T>() : new List<T>(items);
        // Each subscription to this observable attaches its own handler to CollectionChanged and
        // detaches it on disposal.
        CollectionChangedObservable = Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
            handler => CollectionChanged += handler,
            handler => CollectionChanged -= handler);
    }

    public event NotifyCollectionChangedEventHandler? CollectionChanged;

    public event PropertyChangedEventHandler? PropertyChanged;

    public IObservable<EventPattern<NotifyCollectionChangedEventArgs>> CollectionChangedObservable { get; }

    /// <summary>
    /// Read at each removal, so changing it affects only later removals.
    /// </summary>
    public ConcurrentObservableListConfig Config { get; } = new();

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

    public bool IsEmpty => Count == 0;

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
            T oldItem;
            lock (_gate)
            {
                oldItem = _items[index];
                _items[index] = value;
            }

            // An out-of-range index throws inside the lock before any notification; Count is not
            // raised because a replace keeps it.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldItem, index), false);
        }
    }

    public void Add(T item)
    {
        int index;
        lock (_gate)
        {
            // The count before adding is the new item's index: with three items, the item lands at
            // index 3 and is reported there.
            index = _items.Count;
            _items.Add(item);
        }

        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index), true);
    }

    public void AddRange(IEnumerable<T> items)
    {
        // Materialized before the lock so the source is not enumerated while holding it; an empty
        // source changes nothing and raises no event.
        var added = items.ToList();
        if (added.Count == 0)
        {
            return;
        }

        int index;
        lock (_gate)
        {
            index = _items.Count;
            _items.AddRange(added);
        }

        // One Add event carries all the items and the index of the first.
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, index), true);
    }

    public void Insert(int index, T item)
    {
        lock (_gate)
        {
            _items.Insert(index, item);
        }

        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index), true);
    }

    public bool Remove(T item)
    {
        int index;
        lock (_gate)
        {
            // Uses default equality and removes only the first match; a missing item returns false
            // and raises no event.
            index = _items.IndexOf(item);
            if (index < 0)
            {
                return false;
            }

            _items.RemoveAt(index);
        }

        OnCollectionChanged(Config.PassIndexOfRemovedItem
            ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index)
            : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item), true);
        return true;
    }

    public void RemoveAt(int index)
    {
        T item;
        lock (_gate)
        {
            item = _items[index];
            _items.RemoveAt(index);
        }

        OnCollectionChanged(Config.PassIndexOfRemovedItem
            ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index)
            : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item), true);
    }

    public void Clear()
    {
        lock (_gate)
        {
            _items.Clear();
        }

        // Raised even if the list was already empty.
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset), true);
    }

    /// <summary>
    /// Swaps the whole content for the given items with one notification (a reset).
    /// </summary>
    public void ReplaceWith(IEnumerable<T>? items)
    {
        var newItems = items?.ToList() ?? new List<T>();
        lock (_gate)
        {
            _items.Clear();
            _items.AddRange(newItems);
        }

        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset), true);
    }

    /// <summary>
    /// Brings the list to the given items in their order, with one notification per item that is
    /// removed, added or moved; items already in place are left alone.
    /// </summary>
    public void Synchronize(IEnumerable<T> items)
    {
        var target = items.ToList();

        // The enumerator walks a snapshot and ToList finishes it before any Remove, so removing
        // inside the loop is allowed. Example: [A, B, C] with target [C, A] removes B, leaving [A,
        // C].
        foreach (var item in this.Where(item => !target.Contains(item)).ToList())
        {
            Remove(item);
        }

        for (var index = 0; index < target.Count; index++)
        {
            var item = target[index];
            var currentIndex = IndexOf(item);
            if (currentIndex == index)
            {
                continue;
            }

            // Found elsewhere, the item is moved in one locked step. Continuing the example, C
            // moves from 1 to 0 giving [C, A]; A is then already at 1 and skipped.
            if (currentIndex >= 0)
            {
                lock (_gate)
                {
                    _items.RemoveAt(currentIndex);
                    _items.Insert(index, item);
                }

                // Move args take the new index before the old one; Count is unchanged, so it is
                // not raised.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, item, index, currentIndex), false);
            }
            else
            {
                // Absent items are inserted at their target position, raising Add.
                Insert(index, item);
            }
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

    public void CopyTo(T[] array, int arrayIndex)
    {
        lock (_gate)
        {
            _items.CopyTo(array, arrayIndex);
        }
    }

    public IEnumerator<T> GetEnumerator()
    {
        List<T> snapshot;
        lock (_gate)
        {
            // The copy lets callers enumerate without holding the lock and without seeing later
            // changes.
            snapshot = _items.ToList();
        }

        return snapshot.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Virtual, so a subclass can change how notifications are raised.
    /// </summary>
    protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs args, bool countChanged)
    {
        if (countChanged)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
        }

        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(IndexerName));
        CollectionChanged?.Invoke(this, args);
    }
}
