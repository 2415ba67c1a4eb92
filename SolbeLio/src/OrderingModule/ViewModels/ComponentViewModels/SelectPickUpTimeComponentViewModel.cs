/*
 * Drives the pick-up time picker. When the selected order type or location changes, it works out
 * which of order-now and order-later are allowed, whether a pick-up time must be chosen, and a
 * default pick-up type. For order types that allow ordering later, it loads the future pick-up
 * time ranges. It then arms a one-shot timer that reloads those ranges after the schema's
 * next-tick interval, and each reload schedules the next one. Disposing releases the timer through
 * a composite disposable.
 */
using System.Reactive.Disposables;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models;
using BusinessLogic.Interfaces.FutureOrdering;
using NORRATEC.Mvvm.Models;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Enums;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.OrderingModule.ViewModels.ComponentViewModels;

public class SelectPickUpTimeComponentViewModel : NotifyPropertyChanged, IDisposable
{
    private readonly CompositeDisposable _disposable;
    private readonly IFutureOrderingBusinessLogic _futureOrderingBusinessLogic;
    /// <summary>
    /// One-shot timer that starts stopped. Each callback reloads the ranges for whichever order
    /// type is selected at that moment, and RefreshFutureOrderingData re-arms it.
    /// </summary>
    private readonly Timer _pickUpTimesTimer;

    private bool _isDisposed;
    private IEnumerable<DateTimeSelectionRangeModel>? _pickupTimeSelectionRanges;
    private DateTime? _selectedPickUpTime;
    private bool _requireSelectedPickupTime;
    private PickUpTimeType _pickUpTimeType;
    private NorratecOrderTypeModel? _selectedOrderType;
    private SolbeLioLocationModel? _selectedLocation;
    private bool _isOrderForLaterButtonEnabled;
    private bool _isOrderForNowButtonEnabled;

    public IEnumerable<DateTimeSelectionRangeModel>? PickupTimeSelectionRanges { get => _pickupTimeSelectionRanges; private set => SetProperty(ref _pickupTimeSelectionRanges, value); }

    public DateTime? SelectedPickUpTime { get => _selectedPickUpTime; set => SetProperty(ref _selectedPickUpTime, value); }

    public bool RequireSelectedPickupTime { get => _requireSelectedPickupTime; private set => SetProperty(ref _requireSelectedPickupTime, value); }

    public PickUpTimeType PickUpTimeType { get => _pickUpTimeType; set => SetProperty(ref _pickUpTimeType, value); }

    public NorratecOrderTypeModel? SelectedOrderType { get => _selectedOrderType; set => SetProperty(ref _selectedOrderType, value, OnConfigInfoChanged); }

    public SolbeLioLocationModel? SelectedLocation { get => _selectedLocation; set => SetProperty(ref _selectedLocation, value, OnConfigInfoChanged); }

    public bool IsOrderForLaterButtonEnabled { get => _isOrderForLaterButtonEnabled; private set => SetProperty(ref _isOrderForLaterButtonEnabled, value); }

    public bool IsOrderForNowButtonEnabled { get => _isOrderForNowButtonEnabled; private set => SetProperty(ref _isOrderForNowButtonEnabled, value); }

    public SelectPickUpTimeComponentViewModel(IFutureOrderingBusinessLogic futureOrderingBusinessLogic)
    {
        _futureOrderingBusinessLogic = futureOrderingBusinessLogic;

        _disposable = [];
        _pickUpTimesTimer = new Timer(_ => RefreshFutureOrderingData(SelectedOrderType), null, Timeout.Infinite, Timeout.Infinite);
        _disposable.Add(_pickUpTimesTimer);
    }

    /// <summary>
    /// Runs after either SelectedOrderType or SelectedLocation changes. It does nothing while no
    /// order type is selected, so a location change alone has no effect then.
    /// </summary>
    private void OnConfigInfoChanged()
    {
        if (SelectedOrderType is null)
        {
            return;
        }

        NorratecOrderTypeOrderingAvailability orderingAvailability = SelectedOrderType.GetOrderingAvailability();
        IsOrderForNowButtonEnabled = orderingAvailability.HasFlag(NorratecOrderTypeOrderingAvailability.OrderForNow);
        IsOrderForLaterButtonEnabled = orderingAvailability.HasFlag(NorratecOrderTypeOrderingAvailability.OrderForLater);
        // A pick-up time is required only when ordering later is the sole option. For example,
        // OrderForLater alone gives true, while both flags together give false.
        RequireSelectedPickupTime = !IsOrderForNowButtonEnabled && IsOrderForLaterButtonEnabled;
        RefreshFutureOrderingData(SelectedOrderType);

        // Defaults to OrderForNow whenever ordering now is allowed; otherwise falls back to
        // OrderForLater.
        PickUpTimeType = IsOrderForNowButtonEnabled ? PickUpTimeType.OrderForNow : PickUpTimeType.OrderForLater;
    }
    
    /// <summary>
    /// Order types without the OrderForLater flag are skipped, which leaves the current ranges and
    /// timer state as they were.
    /// </summary>
    private void RefreshFutureOrderingData(NorratecOrderTypeModel? selectedOrderType)
    {
        if (selectedOrderType is null || !selectedOrderType.GetOrderingAvailability().HasFlag(NorratecOrderTypeOrderingAvailability.OrderForLater))
        {
            return;
        }

        int timerOffsetInMinutes = selectedOrderType.AvailablePickupTimeSchema.NextTickInMinutes;
        var pickUpTimes = _futureOrderingBusinessLogic.GetFutureOrderingTimes(selectedOrderType);

        if (pickUpTimes is not null)
        {
            PickupTimeSelectionRanges = pickUpTimes.Select(pickUpTime => new DateTimeSelectionRangeModel(pickUpTime.Date, pickUpTime.StartTime, pickUpTime.EndTime, pickUpTime.Interval));
            // The due time is NextTickInMinutes and the period is infinite, so the timer fires
            // once. For example, a value of 15 reloads the ranges 15 minutes from now, and that
            // reload schedules the next tick.
            _pickUpTimesTimer.Change(TimeSpan.FromMinutes(timerOffsetInMinutes), TimeSpan.FromMilliseconds(Timeout.Infinite));
        }
        else
        {
            // When no times are available, the list is emptied and the timer is stopped, so no
            // further reloads happen until the configuration changes again.
            PickupTimeSelectionRanges = [];
            _pickUpTimesTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }
    }

    #region Dispose Handling

    /// <summary>
    /// The _isDisposed guard means repeated Dispose calls dispose the composite, and with it the
    /// timer, only once.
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

    #endregion Dispose Handling
}
