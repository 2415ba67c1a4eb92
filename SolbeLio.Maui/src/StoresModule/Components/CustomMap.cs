using System.ComponentModel;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;

using NORRATEC.Mvvm.Maui.Extensions;

using Microsoft.Maui.Controls.Maps;
using Map = Microsoft.Maui.Controls.Maps.Map;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;

using SolbeLio.CoreModule.Models;

using MITAREL.Agnostics.Abstractions;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.StoresModule.Components;

/// <summary>
/// Represents a map control with information about which region is visible.
/// </summary>
public sealed class CustomMap : Map, IDisposable
{
    #region Bindable Properties

    /// <summary>
    /// Gets or sets a value indicating if the map is being navigated through.
    /// </summary>
    public bool IsMapNavigating
    {
        get => (bool)GetValue(IsMapNavigatingProperty);
        set => SetValue(IsMapNavigatingProperty, value);
    }

    /// <summary>
    /// The wrapped <see cref="BindableProperty"/>.
    /// </summary>
    public static readonly BindableProperty IsMapNavigatingProperty =
        BindablePropertyExtensions.CreateBindableProperty<CustomMap, bool>(view => view.IsMapNavigating, false, BindingMode.OneWayToSource);

    #endregion

    #region Readonly Properties

    private readonly CompositeDisposable _locationSelectionChangedSubscriptions;
    private readonly BehaviorSubject<bool> _mapReadySubject;
    private readonly SemaphoreSlim _refreshPinSemaphore;
    private bool _isDisposed;

    /// <summary>
    /// An observable that indicates when the map control is ready for interaction.
    /// </summary>
    public IObservable<bool> MapReadyObservable => _mapReadySubject.Where(isReady => isReady);

    /// <summary>
    /// A boolean value that indicated if the map control is ready for interaction.
    /// </summary>
    public new bool IsMapReady => _mapReadySubject.Value;

    #endregion

    #region Public Properties

    public double MapLogoBottomPadding { get; set; } = 0;


    public List<CustomPin> CustomPins { get; private set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="CustomMap" /> class.
    /// </summary>
    public CustomMap()
    {
        _refreshPinSemaphore = new SemaphoreSlim(1, 1);
        _locationSelectionChangedSubscriptions = new CompositeDisposable();
        _mapReadySubject = new BehaviorSubject<bool>(false);
        CustomPins = new List<CustomPin>();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Notifies the view elements that the Map is in a usable state.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public new void SendMapReady()
    {
        // Calls after disposal are ignored, since using a disposed subject would throw.
        if (_mapReadySubject.IsDisposed)
        {
            return;
        }

        // Completing after the first true makes readiness a one-time signal; later subscribers
        // still receive the stored true value.
        _mapReadySubject.OnNext(true);
        _mapReadySubject.OnCompleted();
    }

    /// <summary>
    /// Updates the pins of the map without updating not changed pins.
    /// </summary>
    /// <param name="newPins">the up to date pins <see cref="IEnumerable{CustomPin}"/> to be set to the map.</param>
    public async Task UpdatePinsAsync(IEnumerable<CustomPin> newPins)
    {
        try
        {
            await _refreshPinSemaphore.WaitAsync(CancellationToken.None);

            var newPinsList = newPins.ToList();
            // An unchanged pin list returns early, keeping existing selection subscriptions and
            // avoiding a redraw.
            if (newPinsList.SequenceEqual(CustomPins))
            {
                return;
            }
            CustomPins = newPinsList;
            OnPropertyChanged(nameof(CustomPins));
            // Subscriptions to the previous pins are dropped before the new pins are watched, so
            // only current pins trigger a refresh.
            _locationSelectionChangedSubscriptions.Clear();
            // Every pin must have a location set, or this selector throws on the null location.
            CustomPins
                .Select(customPin => customPin.SolbeLioLocation!
                    .GetPropertyChangedObservable(nameof(SolbeLioLocationModel.IsSelectedOnMap))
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

    /// <summary>
    ///     Changes the visible region of the map.
    /// </summary>
    /// <param name="position">The new centered region to be shown</param>
    /// <param name="distance">The distance to the next map point</param>
    /// <returns>An awaitable task.</returns>
    public async Task MoveToRegionAsync(Location position, Distance? distance = null)
    {
        // A move already in progress wins; a second call returns at once instead of queuing
        // another move.
        if (IsMapNavigating)
        {
            return;
        }

        IsMapNavigating = true;
        // When no distance is given, the move uses a 425 metre radius around the position.
        distance ??= Distance.FromMeters(425);

        MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() => MoveToRegion(MapSpan.FromCenterAndRadius(position, distance.Value)));

        try
        {
            // Throttle waits until VisibleRegion has been quiet for 500 ms, so the first value
            // seen is the settled region; the 2 second timeout stops a move with no region change
            // from waiting forever.
            await this.GetPropertyChangedObservable(nameof(VisibleRegion))
                .Throttle(TimeSpan.FromMilliseconds(500))
                .FirstAsync()
                .Timeout(TimeSpan.FromSeconds(2))
                .ToTask();
        }
        catch (TimeoutException)
        {
        }
        finally
        {
            // Reset even on timeout so later moves are not blocked for good.
            IsMapNavigating = false;
        }
    }

    private async Task RefreshPinAsync(CustomPin changedPin)
    {
        try
        {
            // Shares the semaphore with UpdatePinsAsync so the pin list is never replaced while a
            // single pin is being swapped.
            await _refreshPinSemaphore.WaitAsync();
            // Removing and re-adding the same pin, with a short pause between, makes the map
            // redraw that pin's marker after its selection changes.
            CustomPins.Remove(changedPin);
            await AsyncStatics.DelayAsync(10);
            CustomPins.Add(changedPin);
            // The property change is raised on the main thread because it drives the map view.
            MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() => OnPropertyChanged(nameof(CustomPins)));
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
            _refreshPinSemaphore.Dispose();
        }

        _isDisposed = true;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
    }

    #endregion
}
