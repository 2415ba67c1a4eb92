/*
 * A summary of a completed order for listing: the order date, total and item count are computed
 * once from the wrapped OnlineOrderBusinessModel, and Location is settable. It is built either
 * from a live order or from a cached copy, and both constructors derive the values in the same
 * way. Dispose disposes the internal CompositeDisposable on the first call only, and later calls
 * do nothing.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using ApiService.DTO.OnlineOrder;
using NORRATEC.Extensions;
using NORRATEC.Mvvm.Models;
using MITAREL.Agnostics.BaseObjects;
using SolbeLio.CoreModule.Cache;

namespace SolbeLio.CoreModule.Models;

public sealed class PastOrderModel : NotifyPropertyChanged, IDisposable
{
    private readonly CompositeDisposable _disposable = new ();
    private bool _isDisposed;
    
    public OnlineOrderBusinessModel OnlineOrder { get; }
    public DateTime OrderDate { get; }
    public decimal Total { get; }
    public int ItemsCount { get; }
    
    private SolbeLioLocationModel _location;
    public SolbeLioLocationModel Location
    {
        get => _location;
        set => SetProperty(ref _location, value);
    }
    
    public PastOrderModel(OnlineOrderBusinessModel onlineOrder)
    {
        OnlineOrder = onlineOrder;
        // A missing OrderedDate becomes DateTime.MinValue.
        OrderDate = OnlineOrder.OrderedDate.GetValueOrDefault();
        Total = OnlineOrder.GetTotal();
        ItemsCount = GetItemsCount(OnlineOrder);
    }
    
    public PastOrderModel(CacheablePastOrderModel cacheablePastOrderModel)
    {
        OnlineOrder = cacheablePastOrderModel.OnlineOrder;
        OrderDate = OnlineOrder.OrderedDate.GetValueOrDefault();
        Total = OnlineOrder.GetTotal();
        ItemsCount = GetItemsCount(OnlineOrder);
    }

    /// <summary>
    /// Adds the quantities of non-menu-flow items, hidden ones included, to the activation
    /// quantities, with null activations counting as 0. For example, two items of quantity 1 plus
    /// one activation of quantity 2 gives 4.
    /// </summary>
    private static int GetItemsCount(OnlineOrderBusinessModel onlineOrder)
    {
        return onlineOrder.GetItemsWithoutMenuFlowItems().Sum(product => product.Quantity) + 
               (onlineOrder.MenuFlowActivations?.Sum(menuFlow => menuFlow.Quantity) ?? 0);
    }

    /// <summary>
    /// The _isDisposed flag makes repeated calls a no-op.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }
}
