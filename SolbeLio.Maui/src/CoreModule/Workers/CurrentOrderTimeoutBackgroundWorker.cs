/*
 * Expires the current order after a time limit. When an order starts, a one-shot timer is armed
 * for the shorter of the configured timeout and the time left before the pickup deadline. On app
 * resume, the remaining time is recomputed from the order's start time, and the order either
 * expires at once or the timer is re-armed. On expiry, the order is cleared silently when the cart
 * is empty and the order page isn't shown. Otherwise popups are closed, the order is cleared and a
 * cart-expired popup appears.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Interfaces.FutureOrdering;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Subjects;
using NORRATEC.Services.Abstractions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.Maui.CoreModule.Workers;

/// <summary>
/// This class is used to manage the timeout of the current order.
/// This worker will listen to the order start event and, if needed, set the order to expire after the configured timeout.
/// </summary>
public sealed class CurrentOrderTimeoutBackgroundWorker : BackgroundWorkerBase, IDisposable
{
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// One shared timer, so each Change call replaces any earlier schedule instead of adding
    /// another.
    /// </summary>
    private readonly Timer _currentOrderExpiredTimer;

    private readonly IMitarelLogger _logger;
    private readonly IAsyncHelper _asyncHelper;
    private readonly IPopupService _popupService;
    private readonly SolbeLioCurrentOrder _solbeLioCurrentOrder;
    private readonly ApplicationLifecycleSubject _applicationLifecycleSubject;
    private readonly IFutureOrderingConfiguration _futureOrderingConfiguration;

    private bool _isDisposed;

    public CurrentOrderTimeoutBackgroundWorker(IMitarelLogger logger, IAsyncHelper asyncHelper, IPopupService popupService,
        SolbeLioCurrentOrder solbeLioCurrentOrder, IFutureOrderingConfiguration futureOrderingConfiguration,
        ApplicationLifecycleSubject applicationLifecycleSubject)
    {
        _logger = logger;
        _asyncHelper = asyncHelper;
        _popupService = popupService;
        _solbeLioCurrentOrder = solbeLioCurrentOrder;
        _futureOrderingConfiguration = futureOrderingConfiguration;
        _applicationLifecycleSubject = applicationLifecycleSubject;

        _disposable = new CompositeDisposable();

        // Created stopped, with infinite due time and period. The callback runs on a thread-pool
        // thread and starts the expiry handler without awaiting it.
        _currentOrderExpiredTimer = new Timer(_ =>
        {
            asyncHelper.FireTaskAndForget(OnCurrentOrderExpiredAsync);
        }, null, Timeout.Infinite, Timeout.Infinite);

        // Adding the timer to _disposable means Dispose stops it together with the subscriptions.
        _disposable.Add(_currentOrderExpiredTimer);
    }

    /// <summary>
    /// No timer is armed and nothing is checked on resume until this method subscribes.
    /// </summary>
    protected override void OnRun()
    {
        _solbeLioCurrentOrder.StartOrderObservable
            .AsyncSubscribe(_ => OnOrderStarted())
            .DisposeWith(_disposable);

        _applicationLifecycleSubject
            .Where(lifecycle => lifecycle == ApplicationLifecycle.OnResume)
            .AsyncSubscribe(_ => CheckOrderForTimeout())
            .DisposeWith(_disposable);
    }

    private void OnOrderStarted()
    {
        try
        {
            if (!_solbeLioCurrentOrder.IsSet)
            {
                // With no order set, any pending expiry is cancelled.
                _currentOrderExpiredTimer.Change(Timeout.Infinite, Timeout.Infinite);
                return;
            }

            if (_solbeLioCurrentOrder.SelectedPickUpDate.HasValue == false)
            {
                // Without a pickup date, the full OrderTimeout applies as a single shot.
                _currentOrderExpiredTimer.Change(_futureOrderingConfiguration.OrderTimeout, Timeout.InfiniteTimeSpan);
                return;
            }

            // Example: OrderTimeout 15 min, pickup 12:30, default pickup time 10 min, now 12:10
            // gives a deadline of 12:20. That is 10 min away, so the timer is set to 10 min. At
            // 12:25 the result is -5 min, so the order expires at once.
            var timeUntilOrderExpires = GetTimeUntilPickUpDeadline();
            var remainingTime = _futureOrderingConfiguration.OrderTimeout <= timeUntilOrderExpires
                ? _futureOrderingConfiguration.OrderTimeout
                : timeUntilOrderExpires;

            if (remainingTime <= TimeSpan.Zero)
            {
                _logger.Warning("Order timeout already passed. Triggering expiration.");
                _asyncHelper.FireTaskAndForget(OnCurrentOrderExpiredAsync);
            }
            else
            {
                _currentOrderExpiredTimer.Change(remainingTime, Timeout.InfiniteTimeSpan);
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and not rethrown.
            _logger.Error(ex);
        }
    }

    private void CheckOrderForTimeout()
    {
        var startTime = _solbeLioCurrentOrder.OrderStartedTimeUtc;
        // A null start time means no order is running, so there is nothing to check.
        if (startTime is null)
        {
            return;
        }

        var elapsed = DateTime.UtcNow - startTime.Value;
        // Example: OrderTimeout 15 min, started 20 min ago gives -5 min, so the order expires.
        // Started 5 min ago gives 10 min, so the timer is re-armed for 10 min.
        var remainingTime = _futureOrderingConfiguration.OrderTimeout - elapsed;
        if (_solbeLioCurrentOrder.SelectedPickUpDate.HasValue)
        {
            var timeUntilOrderExpires = GetTimeUntilPickUpDeadline();
            if (timeUntilOrderExpires < remainingTime)
            {
                remainingTime = timeUntilOrderExpires;
            }
        }

        if (remainingTime <= TimeSpan.Zero)
        {
            _logger.Information("Order expired on resume. Triggering expiration handler.");
            _asyncHelper.FireTaskAndForget(OnCurrentOrderExpiredAsync);
        }
        else
        {
            _currentOrderExpiredTimer.Change(remainingTime, Timeout.InfiniteTimeSpan);
        }
    }

    /// <summary>
    /// Callers check SelectedPickUpDate.HasValue first. GetDefaultPickupTime is taken as minutes,
    /// and the pickup date is compared with local DateTime.Now.
    /// </summary>
    private TimeSpan GetTimeUntilPickUpDeadline() =>
        _solbeLioCurrentOrder.SelectedPickUpDate!.Value - TimeSpan.FromMinutes(_solbeLioCurrentOrder.GetDefaultPickupTime()) - DateTime.Now;

    private async Task OnCurrentOrderExpiredAsync()
    {
        try
        {
            // An empty cart with the order page not shown has nothing to warn about, so the order
            // is cleared without a popup.
            if (!_solbeLioCurrentOrder.Cart.Items.Any() && Shell.Current.CurrentPage is not Maui.OrderingModule.Pages.OrderPage)
            {
                _solbeLioCurrentOrder.Clear();
                return;
            }

            // Closing every popup first keeps the cart-expired popup from being stacked on another
            // one.
            await _popupService.CloseAllPopupsAsync();
            _solbeLioCurrentOrder.Clear();
            await _popupService.ShowPopupAsync<CartExpiredViewModel>();
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }

    /// <summary>
    /// Guarded by _isDisposed, so repeated calls do nothing. Disposing stops the timer and ends
    /// both subscriptions.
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
