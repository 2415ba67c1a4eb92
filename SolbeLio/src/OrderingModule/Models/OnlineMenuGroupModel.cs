/*
 * A numbered, named menu group that is itself a read-only collection of its menu items. Count, the
 * indexer and enumeration all delegate to the Items list built at construction.
 */
using System.Collections;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.OrderingModule.Models;

public sealed class OnlineMenuGroupModel : NotifyPropertyChanged, IReadOnlyCollection<SolbeLioOnlineMenuItemModel>
{
    public int Id { get; }
    public string Name { get; }

    readonly IReadOnlyCollection<SolbeLioOnlineMenuItemModel> _items;

    public int Count => Items.Count;

    /// <summary>
    /// Uses ElementAt on the collection, so any index outside 0 to Count-1 throws.
    /// </summary>
    public SolbeLioOnlineMenuItemModel this[int index] => Items.ElementAt(index);

    public IReadOnlyCollection<SolbeLioOnlineMenuItemModel> Items
    {
        get => _items;
        // The init accessor converts the incoming sequence with ToReadOnlyList, whether it is set
        // by the constructor or by an object initializer.
        init => SetProperty(ref _items, value.ToReadOnlyList());
    }

    public OnlineMenuGroupModel(int id, string name, IEnumerable<SolbeLioOnlineMenuItemModel> items)
    {
        Id = id;
        Name = name;
        Items = items.ToReadOnlyList();
    }

    public IEnumerator<SolbeLioOnlineMenuItemModel> GetEnumerator()
    {
        return Items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
