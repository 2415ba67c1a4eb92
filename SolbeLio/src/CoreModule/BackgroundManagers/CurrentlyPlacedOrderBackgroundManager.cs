/*
 * Tracks the order the user has just placed while it is in progress. OnRun subscribes to four
 * subjects. A new currently placed order has its payment checked, is passed to the live activity
 * handler and, while its progress is below 1, is polled on a timer. Locations are attached to the
 * order by pickup location, a member change can clear the cached order, and a latest order with
 * the same id clears the current one. Per-order timers and property subscriptions live in their
 * own CompositeDisposable, which is cleared on every order change, while the subject subscriptions
 * last until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolbeLio.CoreModule.Models;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using ApiService.DTO;
using ApiService.DTO.OnlineOrder;
using NORRATEC.Services.Abstractions;
using SolbeLio.CoreModule.DTO;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using ApiService.Interfaces;
using ApiService.Services;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Interfaces;
using ApiService.Core;
using ApiService.Common;
using ApiService.Common.DTO;
using BusinessLogic.Interfaces.FutureOrdering;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.StoresModule.Subjects;

namespace SolbeLio.CoreModule.BackgroundManagers;

public sealed class CurrentlyPlacedOrderBackgroundManager : BackgroundWorkerBase, IDisposable
{
    /// <summary>
    /// Holds the subject subscriptions made in OnRun; they are released only by Dispose.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    private readonly CurrentlyPlacedOrderSubject _currentlyPlacedOrderSubject;
    private readonly LocationsSubject            _locationsSubject;
    private readonly SolbeLioMemberSubject     _solbeLioMemberSubject;
    private readonly LatestOrderSubject          _latestOrderSubject;

    private readonly IAsyncHelper                 _asyncHelper;
    private readonly ICancelOrderService          _cancelOrderService;
    private readonly ISolbeLioOrderingService   _solbeLioOrderingService;
    private readonly IOnlineOrderService          _onlineOrderService;
    private readonly ISolbeLioInstanceSettings  _solbeLioInstanceSettings;
    private readonly IPaymentBusinessLogic        _paymentBusinessLogic;
    private readonly SolbeLioCurrentOrder       _solbeLioCurrentOrder;

    /// <summary>
    /// Holds subscriptions tied to one order (the polling interval and the live activity property
    /// watchers); cleared whenever the order changes or a refresh tick finds the order finished.
    /// </summary>
    private readonly CompositeDisposable _currentlyPlacedOrderDisposable;

    private bool _isDisposed;
    /// <summary>
    /// Last order accepted by OnCurrentlyPlacedOrderChangedAsync; it is compared with the next
    /// incoming order to detect a switch, and refresh ticks read it.
    /// </summary>
    private CurrentlyPlacedOrder? _currentlyPlacedOrder;
    private readonly ILiveActivityHandler? _liveActivityHandler;
    private readonly ISolbeLioOrderQueueService _solbeLioOrderQueueService;

    public CurrentlyPlacedOrderBackgroundManager(
        CurrentlyPlacedOrderSubject currentlyPlacedOrderSubject,
        LocationsSubject            locationsSubject,
        SolbeLioMemberSubject     solbeLioMemberSubject,
        LatestOrderSubject          latestOrderSubject,
        IAsyncHelper                asyncHelper,
        ICancelOrderService         cancelOrderService,
        ILiveActivityHandler        liveActivityHandler,
        ISolbeLioOrderQueueService solbeLioOrderQueueService,
        ISolbeLioOrderingService   solbeLioOrderingService,
        IOnlineOrderService          onlineOrderService,
        ISolbeLioInstanceSettings  solbeLioInstanceSettings,
        IPaymentBusinessLogic        paymentBusinessLogic,
        SolbeLioCurrentOrder       solbeLioCurrentOrder)
    {
        _currentlyPlacedOrderSubject = currentlyPlacedOrderSubject;
        _locationsSubject            = locationsSubject;
        _solbeLioMemberSubject     = solbeLioMemberSubject;
        _latestOrderSubject          = latestOrderSubject;

        _asyncHelper                 = asyncHelper;
        _cancelOrderService          = cancelOrderService;
        _solbeLioOrderingService   = solbeLioOrderingService;
        _onlineOrderService          = onlineOrderService;
        _liveActivityHandler         = liveActivityHandler;
        _solbeLioOrderQueueService = solbeLioOrderQueueService;
        _solbeLioInstanceSettings  = solbeLioInstanceSettings;
        _paymentBusinessLogic        = paymentBusinessLogic;
        _solbeLioCurrentOrder      = solbeLioCurrentOrder;

        _disposable                      = new CompositeDisposable();
        _currentlyPlacedOrderDisposable = new CompositeDisposable();
    }

    protected override void OnRun()
    {
        _currentlyPlacedOrderSubject
            .SubscribeTask(OnCurrentlyPlacedOrderChangedAsync)
            .DisposeWith(_disposable);

        // CombineLatest emits only after both subjects have produced a value, then on every later
        // emission of either, so a new order or a new location list both reassign the order's
        // Location.
        _locationsSubject
            .CombineLatest(
                _currentlyPlacedOrderSubject,
                (locations, order) => (locations, order))
            .Subscribe(tuple => { SetLocationToCurrentlyPlacedOrder(tuple.order, tuple.locations); })
            .DisposeWith(_disposable);

        _solbeLioMemberSubject
            .Subscribe(OnMemberChanged)
            .DisposeWith(_disposable);

        _latestOrderSubject
            .AsyncSubscribe(OnLatestOrderChanged)
            .DisposeWith(_disposable);
    }

    private async Task OnCurrentlyPlacedOrderChangedAsync(CurrentlyPlacedOrder? currentlyPlacedOrder, CancellationToken cancellationToken)
    {
        // While the current order is set, the incoming value is ignored entirely, so
        // _currentlyPlacedOrder and any running timers stay as they were.
        if (_solbeLioCurrentOrder.IsSet)
            return;

        // Only a switch between two non-null orders with different ids triggers a latest-order
        // fetch; a change from null to an order, or from an order to null, does not. The fetch
        // uses CancellationToken.None, so it does not depend on this handler's token.
        if (_currentlyPlacedOrder != null && currentlyPlacedOrder != null && _currentlyPlacedOrder.OnlineOrder.Id != currentlyPlacedOrder.OnlineOrder.Id)
        {
            _asyncHelper.FireTaskAndForget(() => _solbeLioOrderingService.GetLatestOrderAsync(CancellationToken.None, true));
        }

        _currentlyPlacedOrder = currentlyPlacedOrder;

        // Clearing before the null check stops the previous order's polling and watchers even when
        // the new value is null.
        _currentlyPlacedOrderDisposable.Clear();

        if (_currentlyPlacedOrder == null)
            return;

        // The payment outcome is settled before the live activity is requested, so
        // TransactionStatus is already updated when the handler sees the order.
        await EnsureTransactionSuccessfulAsync(_currentlyPlacedOrder, cancellationToken);

        _liveActivityHandler?.Request(_currentlyPlacedOrder);

        // With the step progress bar the interval is 10 seconds, because each tick also fetches
        // the queue position; otherwise it is 1 second. An order that already has progress 1 gets
        // no timer and no watchers.
        if (_currentlyPlacedOrder.CurrentProgress < 1)
        {
            Observable
                .Interval(
                    TimeSpan.FromSeconds(_solbeLioInstanceSettings.IsUsingStepProgressBar ? 10 : 1),
                    Scheduler.Default)
                .SubscribeTask(
                    (_, ct) => RefreshCurrentlyPlacedOrderAsync(ct))
                .DisposeWith(_currentlyPlacedOrderDisposable);

            if (_liveActivityHandler != null)
            {
                // Watchers are attached to the new order object, so OrderStatus or QueuePosition
                // changes push updates to the live activity until the next Clear.
                currentlyPlacedOrder.GetPropertyChangedObservable(nameof(CurrentlyPlacedOrder.OrderStatus))
                    .Merge(currentlyPlacedOrder.GetPropertyChangedObservable(nameof(CurrentlyPlacedOrder.QueuePosition)))
                    .Subscribe(_ => _liveActivityHandler.Update(_currentlyPlacedOrder!))
                    .DisposeWith(_currentlyPlacedOrderDisposable);
            }
        }
    }


    /// <summary>
    /// Four outcomes. If the payment succeeded, the status becomes Success, the preparation time is
    /// confirmed and the ordering service is notified. If the token was cancelled, the status
    /// becomes Unknown. An order that used discount dollars with an amount above 0, or a points
    /// redemption, is cancelled through the cancel service and then marked Failed. Any other order
    /// is only marked Failed. An order already marked Success is skipped.
    /// </summary>
    private async Task EnsureTransactionSuccessfulAsync(CurrentlyPlacedOrder? currentlyPlacedOrder, CancellationToken cancellationToken)
    {
        if (currentlyPlacedOrder == null || currentlyPlacedOrder.TransactionStatus == TransactionStatus.Success)
            return;

        // Cancellation is checked after the await, so a token cancelled during the call does not
        // lead to Success.
        if (await _paymentBusinessLogic.IsTransactionFinishedSuccessfullyAsync(currentlyPlacedOrder.TransactionId, cancellationToken:cancellationToken)
            && !cancellationToken.IsCancellationRequested)
        {
            currentlyPlacedOrder.TransactionStatus = TransactionStatus.Success;
            await ConfirmPreparationTimeAsync(_currentlyPlacedOrder);
            _solbeLioOrderingService.OnOrderPlaced(_currentlyPlacedOrder!.OnlineOrder, false);
        }
        else if (cancellationToken.IsCancellationRequested)
        {
            currentlyPlacedOrder.TransactionStatus = TransactionStatus.Unknown;
        }
        else if (currentlyPlacedOrder.OnlineOrder.DiscountDollarsPaymentsRequest?.Amount is > 0 || currentlyPlacedOrder.OnlineOrder.PointsRedemptionRequest != null)
        {
            await _cancelOrderService.CancelOrderAsync(currentlyPlacedOrder.OnlineOrder.Id);
            currentlyPlacedOrder.TransactionStatus = TransactionStatus.Failed;
        }
        else
        {
            currentlyPlacedOrder.TransactionStatus = TransactionStatus.Failed;
        }
    }



    /// <summary>
    /// Runs only when the order has no desired pickup date yet. If the service result is not
    /// successful, the date stays null and nothing is thrown here.
    /// </summary>
    private async Task ConfirmPreparationTimeAsync(CurrentlyPlacedOrder? currentlyPlacedOrder)
    {
        if (currentlyPlacedOrder == null || currentlyPlacedOrder.DesiredPickupDate != null)
            return;

        ServiceResult<OnlineOrderBusinessModel> result = await _onlineOrderService.ConfirmPreparationTimeAsync(currentlyPlacedOrder.OnlineOrder);

        if (result.IsSuccess)
        {
            currentlyPlacedOrder.DesiredPickupDate = result.Response.DesiredPickUpDate;
        }
    }

    /// <summary>
    /// Runs on each interval tick. It advances CurrentProgress locally, and with the step progress
    /// bar it also fetches the queue position.
    /// </summary>
    private async Task RefreshCurrentlyPlacedOrderAsync(CancellationToken cancellationToken)
    {
        if (_currentlyPlacedOrder == null || _currentlyPlacedOrder.CurrentProgress >= 1)
        {
            // Clearing this collection also disposes the interval that is running this method, so
            // ticks stop once the order is gone or complete.
            _currentlyPlacedOrderDisposable.Clear();
            return;
        }

        _currentlyPlacedOrder.RefreshCurrentProgress();

        if (!_solbeLioInstanceSettings.IsUsingStepProgressBar)
            return;

        ServiceResult<OnlineOrderCurrentQueuePosition> result = await _solbeLioOrderQueueService.GetCurrentQueuePositionAsync(_currentlyPlacedOrder.OnlineOrder.Id, cancellationToken);
        // Checked again after the await because the order field may have been set to null, or the
        // token cancelled, while the request was in flight.
        if (_currentlyPlacedOrder == null || cancellationToken.IsCancellationRequested)
            return;
        if (result is { IsSuccess: true })
        {
            // The service position is shifted by one, so a Position of 0 is stored as
            // QueuePosition 1.
            _currentlyPlacedOrder.QueuePosition = result.Response.Position + 1;
        }
    }

    /// <summary>
    /// Only a non-null member, while the cached order has a PartialMember, clears the subject's
    /// cache; a null member or an order without PartialMember changes nothing.
    /// </summary>
    private void OnMemberChanged(SolbeLioMember? member)
    {
        if (member != null)
        {
            if (_currentlyPlacedOrderSubject.Value?.OnlineOrder?.PartialMember != null)
            {
                _currentlyPlacedOrderSubject.ClearCache();
            }
        }
    }

    private void OnLatestOrderChanged(PastOrderModel? latestOrder)
    {
        // When the latest order has the same id as the current one, publishing null sends the
        // first subscription down its null path, which clears the per-order timers and watchers.
        if (_currentlyPlacedOrderSubject.Value != null
            && latestOrder?.OnlineOrder.Id == _currentlyPlacedOrderSubject.Value.OnlineOrder.Id)
        {
            _currentlyPlacedOrderSubject.OnNext(null);
        }
    }

    /// <summary>
    /// Location becomes the first location whose LocationNo equals the order's PickupLocation, or
    /// null when none matches.
    /// </summary>
    private static void SetLocationToCurrentlyPlacedOrder(CurrentlyPlacedOrder? currentlyPlacedOrder, IEnumerable<SolbeLioLocationModel> locations)
    {
        if (currentlyPlacedOrder == null)
            return;

        var orderLocation = locations.FirstOrDefault(location => location.LocationNo == currentlyPlacedOrder.OnlineOrder.PickupLocation);

        currentlyPlacedOrder.Location = orderLocation;
    }

    /// <summary>
    /// _isDisposed makes repeated calls no-ops; the per-order subscriptions are disposed before the
    /// subject subscriptions.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
            return;

        if (disposing)
        {
            _currentlyPlacedOrderDisposable.Dispose();
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }
}
