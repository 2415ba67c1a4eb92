/*
 * Xamarin.Forms map that keeps a custom pin list, a one-time ready signal and a navigation flag.
 * UpdatePinsAsync replaces the pins and subscribes to each pin's location selection changes, which
 * call RefreshPinAsync to remove and re-add that pin. Both methods share a one-slot semaphore, so
 * updates and refreshes never overlap. MoveToRegionAsync holds IsMapNavigating true until the
 * visible region settles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using SolbeLio.CoreModule.Models;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace SolbeLio.Xamarin.Forms.StoresModule.Components
{
    public sealed class CustomMap : Map, IDisposable
    {
        /// <summary>
        /// Pushed only to the binding source (OneWayToSource) and false by default, so a view model
        /// can watch it but not set it.
        /// </summary>
        public static readonly BindableProperty IsMapNavigatingProperty = BindablePropertyExtensions.CreateBindableProperty<CustomMap, bool>(
                view => view.IsMapNavigating,
                false,
                BindingMode.OneWayToSource);

        /// <summary>
        /// Holds the merged selection subscription for the current pins; it is emptied on every
        /// update.
        /// </summary>
        private readonly CompositeDisposable _locationSelectionChangedSubscriptions;

        private readonly Subject<bool> _mapReadySubject;

        private readonly SemaphoreSlim _refreshPinSemaphore;

        private bool _isDisposed;

        public CustomMap()
        {
            _refreshPinSemaphore = new(1, 1);
            _locationSelectionChangedSubscriptions = new();
            _mapReadySubject = new();

            // Starts empty, so the first update compares against an empty list.
            CustomPins = Enumerable.Empty<CustomPin>().ToReadOnlyList();
        }

        public bool IsMapNavigating
        {
            get => (bool)GetValue(IsMapNavigatingProperty);
            set => SetValue(IsMapNavigatingProperty, value);
        }
        public IObservable<bool> MapReadyObservable => _mapReadySubject;
        public double MapLogoBottomPadding { get; set; }

        public IReadOnlyList<CustomPin> CustomPins { get; private set; }

        /// <summary>
        /// Emits true once and then completes, so later calls have no effect; after Dispose the
        /// IsDisposed check returns before the subject is touched.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SendMapReady()
        {
            if (_mapReadySubject.IsDisposed)
            {
                return;
            }

            _mapReadySubject.OnNext(true);
            _mapReadySubject.OnCompleted();
        }

        public async Task UpdatePinsAsync(IEnumerable<CustomPin> newPins)
        {
            try
            {
                await _refreshPinSemaphore.WaitAsync(CancellationToken.None);

                var sortedPins = newPins.ToReadOnlyList();

                // Pins equal to the current ones, element by element, change nothing; the finally
                // block still releases the semaphore.
                if (sortedPins.SequenceEqual(CustomPins))
                {
                    return;
                }

                CustomPins = sortedPins;

                Pins.Clear();

                await AsyncHelper.DelayAsync(10, CancellationToken.None);

                Pins.AddRange(CustomPins);

                // Drops the previous pins' subscriptions first, so selection changes on removed
                // pins no longer trigger refreshes.
                _locationSelectionChangedSubscriptions.Clear();
                CustomPins
                    .Select(
                        customPin => customPin.Location.GetPropertyChangedObservable(nameof(SolbeLioLocationModel.IsSelectedOnMap))
                            .Select(_ => customPin))
                    .Merge()
                    .SubscribeTask((pin, _) => RefreshPinAsync(pin))
                    .DisposeWith(_locationSelectionChangedSubscriptions);
            }
            finally
            {
                _refreshPinSemaphore.Release();
            }
        }

        public async Task MoveToRegionAsync(Position position, Distance? distance = null)
        {
            // A call made during a running move returns at once without moving.
            if (IsMapNavigating)
            {
                return;
            }

            IsMapNavigating = true;

            // With no distance given, the map centers on the position with a 425 m radius.
            distance ??= Distance.FromMeters(425);
            NORRATEC.Extensions.Fundamentals.Dispatcher.BeginInvokeOnMainThread(() => MoveToRegion(MapSpan.FromCenterAndRadius(position, distance.Value)));

            // Completes once the visible region has been quiet for 500 ms; StartWith makes a move
            // that never changes the region end after 500 ms. Example: changes at 100, 300 and 600
            // ms end the wait near 1100 ms.
            await this.GetPropertyChangedObservable(nameof(VisibleRegion))
                .Select(_ => Unit.Default)
                .StartWith(Unit.Default)
                .Throttle(TimeSpan.FromMilliseconds(500))
                .FirstAsync()
                .ToTask();

            IsMapNavigating = false;
        }

        private async Task RefreshPinAsync(Pin changedPin)
        {
            try
            {
                await _refreshPinSemaphore.WaitAsync(CancellationToken.None);

                Pins.Remove(changedPin);

                await AsyncHelper.DelayAsync(10, CancellationToken.None);

                Pins.Add(changedPin);
            }
            finally
            {
                _refreshPinSemaphore.Release();
            }
        }

        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }
            if (disposing)
            {
                _locationSelectionChangedSubscriptions.Dispose();
                _mapReadySubject.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose() => Dispose(disposing: true);
    }
}
