/*
 * Expires the current order on a timer. Each order-start event re-arms one timer. With no order
 * set, the timer is stopped. With no pickup date, it is set to the configured timeout. With a
 * pickup date, it is set to the earlier of that timeout and the time left before the pickup time
 * minus the default pickup minutes. When the timer fires, the order is cleared: silently if the
 * cart is empty and the order page is not showing, otherwise after closing popups and before
 * showing a cart-expired popup. Failures are logged, and the timer and subscription are disposed
 * together.
 */
using System;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Interfaces.FutureOrdering;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Services.Abstractions;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.Xamarin.Forms.OrderingModule.Pages;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Workers
{
    public sealed class CurrentOrderTimeoutBackgroundWorker : BackgroundWorkerBase, IDisposable
    {
        private readonly CompositeDisposable _disposable;
        /// <summary>
        /// Created stopped, with due time and period both infinite, and re-armed by Change on each
        /// order start. The period is always infinite, so the timer fires at most once per arming.
        /// </summary>
        private readonly Timer _currentOrderExpiredTimer;
        private readonly ILogger _logger;
        private readonly IPopupService _popupService;
        private readonly SolbeLioCurrentOrder _solbeLioCurrentOrder;
        private readonly IFutureOrderingConfiguration _futureOrderingConfiguration;
        private bool _isDisposed;

        public CurrentOrderTimeoutBackgroundWorker(ILogger logger,
                                                   AsyncHelper asyncHelper,
                                                   IPopupService popupService,
                                                   SolbeLioCurrentOrder solbeLioCurrentOrder,
                                                   IFutureOrderingConfiguration futureOrderingConfiguration)
        {
            _logger = logger;
            _popupService = popupService;
            _solbeLioCurrentOrder = solbeLioCurrentOrder;
            _futureOrderingConfiguration = futureOrderingConfiguration;
            _disposable = new CompositeDisposable();

            // A Timer callback runs on a thread-pool thread and cannot await, so it passes the
            // async expiry handler to FireTaskAndForget.
            _currentOrderExpiredTimer = new Timer(_ =>
                                                  {
                                                      asyncHelper.FireTaskAndForget(OnCurrentOrderExpiredAsync);
                                                  },
                                                  null,
                                                  Timeout.Infinite,
                                                  Timeout.Infinite);
            // Adding the timer to the composite ties its lifetime to the worker, so disposing the
            // worker stops any further expiry.
            _disposable.Add(_currentOrderExpiredTimer);
        }

        /// <summary>
        /// Subscribes only when the worker runs; before that, starting an order arms nothing.
        /// </summary>
        protected override void OnRun()
        {
            _solbeLioCurrentOrder.StartOrderObservable
                                   .AsyncSubscribe(_ =>
                                                   {
                                                       OnOrderStarted();
                                                   })
                                   .DisposeWith(_disposable);
        }

        private void OnOrderStarted()
        {
            try
            {
                // With no order set, the timer is stopped, which cancels any pending expiry left
                // from an earlier order.
                if (!_solbeLioCurrentOrder.IsSet)
                {
                    _currentOrderExpiredTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    return;
                }

                // Without a pickup date only the configured timeout applies. Calling Change again
                // restarts the countdown, so each start event resets it.
                if (!_solbeLioCurrentOrder.SelectedPickUpDate.HasValue)
                {
                    _currentOrderExpiredTimer.Change(_futureOrderingConfiguration.OrderTimeout,
                                                     TimeSpan.FromMilliseconds(Timeout.Infinite));
                    return;
                }

                // The deadline is the pickup time minus the default pickup time in minutes,
                // measured from the local now. Example: pickup at 12:30, default pickup time 15
                // and now 12:00 give 15 minutes; with a 20-minute OrderTimeout the timer is then
                // set for 15 minutes.
                var timeToNextExpiryDateTime = _solbeLioCurrentOrder.SelectedPickUpDate.Value -
                                               TimeSpan.FromMinutes(_solbeLioCurrentOrder.GetDefaultPickupTime()) -
                                               DateTime.Now;
                if (timeToNextExpiryDateTime < TimeSpan.Zero)
                {
                    timeToNextExpiryDateTime = TimeSpan.Zero;
                }
                // The earlier of the configured timeout and that deadline wins. A deadline already
                // past is treated as zero, so the order expires right away.
                _currentOrderExpiredTimer.Change(_futureOrderingConfiguration.OrderTimeout <= timeToNextExpiryDateTime
                                                     ? _futureOrderingConfiguration.OrderTimeout
                                                     : timeToNextExpiryDateTime,
                                                 TimeSpan.FromMilliseconds(Timeout.Infinite));
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so no exception leaves this handler,
                // and the timer keeps whatever setting it had before the failing call.
                _logger.Log(e);
            }
        }

        private async Task OnCurrentOrderExpiredAsync()
        {
            try
            {
                // Checks whether the order page is currently on screen; together with the cart
                // check below, this chooses between a silent clear and a visible one.
                var isPageCurrentOrder = Shell.Current.CurrentPage is OrderPage;
                // Example: an empty cart on the home page leads to a silent clear. An empty cart
                // on OrderPage, or any items on any page, leads to popups being closed and the
                // expiry popup being shown.
                var isCartEmptyOutsideOrderPage = _solbeLioCurrentOrder.Cart.Items.Any() is false && !isPageCurrentOrder;
                if (isCartEmptyOutsideOrderPage)
                {
                    _solbeLioCurrentOrder.Clear();
                    return;
                }

                // Open popups are closed first so that the expiry popup is shown on its own; the
                // order is cleared between the two awaits.
                await _popupService.CloseAllPopupsAsync(animated: true);
                _solbeLioCurrentOrder.Clear();
                await _popupService.ShowPopupAsync<CartExpiredViewModel>();
            }
            catch (Exception e)
            {
                _logger.Log(e);
            }
        }

        /// <summary>
        /// Repeated calls do nothing because of the flag, and disposing the composite releases both
        /// the timer and the order-start subscription.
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
            Dispose(disposing: true);
        }
    }
}
