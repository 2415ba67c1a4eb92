/*
 * Publishes the order that is currently placed and keeps its cached copy in step with later
 * changes. Each value passed to OnNext goes through the base cached subject first. A fresh watcher
 * is then attached to that order's TransactionStatus, so each status change rewrites the cache
 * from the live model. SaveArrivalMessageSent sets the flag on the current value and rewrites the
 * cache directly. The per-order subscription lives in one composite disposable that is emptied on
 * every new value and disposed with the subject.
 */
using System;
using System.ComponentModel;
using SolbeLio.CoreModule.Cache;
using System.Reactive.Disposables;
using SolbeLio.CoreModule.Models;
using MITAREL.Core.Extensions;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Rx.Subjects;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace SolbeLio.CoreModule.Subjects;

public sealed class CurrentlyPlacedOrderSubject : SingleCachedSubject<CurrentlyPlacedOrder, CacheableCurrentlyPlacedOrder>
{
    private readonly CompositeDisposable _currentOrderDisposable;

    private bool _isDisposed;

    public CurrentlyPlacedOrderSubject(ICacheService cacheService) : base(cacheService, ClearCacheReason.ManuallyRemoved, null)
    {
        _currentOrderDisposable = new CompositeDisposable();
    }

    protected override CurrentlyPlacedOrder ConvertCachedDataToModel(CacheableCurrentlyPlacedOrder cachedData) =>
        new CurrentlyPlacedOrder(cachedData);

    protected override CacheableCurrentlyPlacedOrder ConvertModelToCachedData(CurrentlyPlacedOrder data) => new CacheableCurrentlyPlacedOrder(data);

    public override void OnNext(CurrentlyPlacedOrder value)
    {
        base.OnNext(value);

        // Drops the watcher on the previous order, so a replaced order can no longer overwrite the
        // cache with stale data.
        _currentOrderDisposable.Clear();

        // Only models that raise property-change notifications can be watched; any other value is
        // still published, but its later changes are not cached.
        if (value is not INotifyPropertyChanged notifyPropertyChanged)
        {
            return;
        }

        notifyPropertyChanged
            .GetPropertyChangedObservable(nameof(CurrentlyPlacedOrder.TransactionStatus))
            .Subscribe(_ => _cacheService.ReplaceWith(ConvertModelToCachedData(value)))
            .DisposeWith(_currentOrderDisposable);
    }

    public void SaveArrivalMessageSent(bool isArrivalMessageSent)
    {
        if (Value is not null)
        {
            Value.WasArrivalMessageSent = isArrivalMessageSent;
            _cacheService.ReplaceWith(ConvertModelToCachedData(Value));
        }
    }

    /// <summary>
    /// The _isDisposed flag ensures the composite is disposed at most once, while the base is still
    /// called on every invocation.
    /// </summary>
    protected override void Dispose(bool isDisposing)
    {
        if (!_isDisposed)
        {
            if (isDisposing)
            {
                _currentOrderDisposable?.Dispose();
            }

            _isDisposed = true;
        }

        base.Dispose(isDisposing);
    }
}
