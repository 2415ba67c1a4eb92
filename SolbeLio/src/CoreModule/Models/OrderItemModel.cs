/*
 * A line item with an id, name, unit price, optional customisations and a count, where TotalPrice
 * is derived as price times count. Count is the only mutable property. It can be built from raw
 * values or from an OnlineOrderItemModel.
 */
using System.Collections.Generic;
using ApiService.DTO.OnlineOrder;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Models;

public class OrderItemModel : NotifyPropertyChanged
{
    public long ItemId { get; }
    public string Name { get; }
    public decimal Price { get; }
    public IEnumerable<OrderItemModel> Customisations { get; }
    public decimal TotalPrice => Price * Count;

    private int _count;
    public int Count
    {
        get => _count;
        // TotalPrice has no backing field, so its change is announced here whenever Count changes.
        // For example, a price of 4.50 with Count going from 2 to 3 changes TotalPrice from 9.00
        // to 13.50.
        set => SetProperty(ref _count, value, () =>
        {
            OnPropertyChanged(nameof(TotalPrice));
        });
    }

    public OrderItemModel(long itemId, string name, decimal price, IEnumerable<OrderItemModel> customisations = null, int count = 1)
    {
        ItemId = itemId;
        Name = name;
        Price = price;
        Customisations = customisations;
        Count = count;
    }
    
    public OrderItemModel(OnlineOrderItemModel onlineOrderItemModel)
    {
        ItemId = onlineOrderItemModel.Id;
        Name = onlineOrderItemModel.DisplayName;
        // A missing GrossValue becomes a price of 0, and Customisations stays null with this
        // constructor.
        Price = onlineOrderItemModel.GrossValue ?? default;
        Count = onlineOrderItemModel.Quantity;
    }
}
