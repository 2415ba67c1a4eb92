namespace NORRATEC.Mvvm.Maui.Collections;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

/// <summary>
/// .NET MAUI does not contain an ObservableCollection which properly discovers
/// when individual items are modified.
/// <para>
/// The class implemented below has proper notifications for internal changes of the included entries.
/// </para>
/// </summary>
/// <inheritdoc />
public sealed class TrulyObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
{
    /// <summary>
    /// Creates an empty collection with no items.
    /// </summary>
    public TrulyObservableCollection()
    {
        // Subscribing to our own CollectionChanged lets every add, remove or replace hook or
        // unhook item listeners.
        CollectionChanged += FullyObservableCollectionCollectionChanged;
    }

    /// <summary>
    /// Creates a collection with items pulled from <paramref name="source"/>
    /// </summary>
    public TrulyObservableCollection(IEnumerable<T> source) : this()
    {
        foreach(var item in source)
        {
            // Add goes through the collection-changed handler, so items from the source are hooked
            // too.
            this.Add(item);
        }
    }

    private void FullyObservableCollectionCollectionChanged(
        object? sender,
        NotifyCollectionChangedEventArgs e)
    {
        if (e.NewItems != null)
        {
            // Only items listed in the event are hooked; a Reset lists none, so ClearItems
            // unhooks the items before they are removed.
            foreach (var newModel in e.NewItems.Cast<INotifyPropertyChanged>())
            {
                newModel.PropertyChanged += ItemPropertyChanged;
            }
        }

        if (e.OldItems != null)
        {
            foreach (var oldModel in e.OldItems.Cast<INotifyPropertyChanged>())
            {
                // Removed items are unhooked so they stop raising changes into this collection.
                oldModel.PropertyChanged -= ItemPropertyChanged;
            }
        }
    }

    /// <inheritdoc />
    protected override void ClearItems()
    {
        foreach (var item in this)
        {
            item.PropertyChanged -= ItemPropertyChanged;
        }

        base.ClearItems();
    }

    private void ItemPropertyChanged(
        object? sender,
        PropertyChangedEventArgs e)
    {
        // A Replace with the same item as old and new tells bound views to refresh that entry.
        var replaceEventArg = new NotifyCollectionChangedEventArgs(
            NotifyCollectionChangedAction.Replace,
            sender,
            sender,
            this.IndexOf((T)sender!));
        OnCollectionChanged(replaceEventArg);
    }
}
