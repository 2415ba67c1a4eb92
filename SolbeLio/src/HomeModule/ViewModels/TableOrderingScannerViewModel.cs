/*
 * Runs a popup that starts a table order, either from a scanned link or from a table number typed
 * in for a chosen or nearby location. CurrentState drives the flow through Scanning,
 * EnterTableNumber, LocationNotSet and Scanned, and the view reads CurrentScannerState. A scan is
 * parsed into a start-order model and matched against the locations in LocationsSubject. Manual
 * entry builds the same model from the validated table number and the location's order type. While
 * scanning, distance changes can switch to manual entry at the closest location. ConfirmSeat sends
 * the model to the start-order service, and GoBack steps back one state or closes the popup with a
 * None result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.DTO.Enums;
using BusinessLogic.Core.Models;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Models;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.Interfaces;
using SolbeLio.HomeModule.Models;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.StoresModule.Enums;
using SolbeLio.StoresModule.Extensions;
using SolbeLio.StoresModule.NavigationModels;
using SolbeLio.StoresModule.Subjects;
using SolbeLio.StoresModule.ViewModels;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Extensions;

namespace SolbeLio.HomeModule.ViewModels;

/// <summary>
/// The popup's result is handed back through ClosePopup as a TableOrderingScannerResultModel,
/// either None or OrderStarted.
/// </summary>
public class TableOrderingScannerViewModel : NorratecPopupViewModelBase<TableOrderingScannerResultModel>, IInitializeWith<TableOrderingScannerNavigationModel>,
    ISetLocationViewModel, IDisposable
{
    private readonly ITableOrderingStartOrderService _tableOrderingStartOrderService;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly ITableOrderingLinkParser _tableOrderingLinkParser;
    private readonly IMitarelLogger _mitarelLogger;
    private readonly LocationsSubject _locationsSubject;
    private readonly IPlatformService _platformService;
    private readonly IGeoLocationService _geoLocationService;

    /// <summary>
    /// Holds the constructor's subscriptions, and is released in Dispose.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    private bool _isDisposed;
    /// <summary>
    /// Distance subscriptions for the latest location list, replaced whenever the list is published
    /// again.
    /// </summary>
    private IDisposable? _locationsDisposable;

    /// <summary>
    /// The model ConfirmSeat sends. A successful scan or manual table selection sets it, and going
    /// back to a non-Scanned state clears it.
    /// </summary>
    private TableOrderingStartOrderModel? _startOrderModel;
    /// <summary>
    /// Tells GoBack whether leaving Scanned should return to manual entry or to the scanner.
    /// </summary>
    private bool _wasEnteredManually;

    /// <summary>
    /// Only one step of history is kept, so GoBack can undo a single transition at a time.
    /// </summary>
    private TableOrderingScannerState? _previousState;
    private StoresPageGeolocationPermissionStatus _geolocationPermissionsStatus;
    private TableOrderingScannerState _currentState;
    private ValidationState _tableNumberValidationState;
    private string? _tableNumberInput;
    private SolbeLioLocationModel? _orderingLocation;
    private int? _selectedTableNumber;
    private int? _selectedOrderTypeId;

    public TableOrderingScannerState CurrentState
    {
        get => _currentState;
        private set
        {
            // The previous state is recorded before SetProperty runs. Even assigning the same
            // value overwrites it, so setting Scanning while already Scanning makes the previous
            // state Scanning.
            _previousState = CurrentState;
            SetProperty(ref _currentState, value, () => OnPropertyChanged(nameof(CurrentScannerState)));
        }
    }

    /// <summary>
    /// Loading, EnterTableNumber and LocationNotSet all map to None, so the scanner view is
    /// inactive outside Scanning and Scanned. Any other value throws.
    /// </summary>
    public ScannerState CurrentScannerState => CurrentState switch
    {
        TableOrderingScannerState.None => ScannerState.None,
        TableOrderingScannerState.Scanning => ScannerState.Scanning,
        TableOrderingScannerState.Loading => ScannerState.None,
        TableOrderingScannerState.Scanned => ScannerState.Scanned,
        TableOrderingScannerState.EnterTableNumber => ScannerState.None,
        TableOrderingScannerState.LocationNotSet => ScannerState.None,
        _ => throw new ArgumentOutOfRangeException(nameof(CurrentState), CurrentState, $"{CurrentState} is not supported.")
    };

    public ValidationState TableNumberValidationState
    {
        get => _tableNumberValidationState;
        set => SetProperty(ref _tableNumberValidationState, value);
    }

    public string? TableNumberInput
    {
        get => _tableNumberInput;
        // Passing ValidateTableNumber keeps TableNumberValidationState and SelectedTableNumber in
        // step with the typed text.
        set => SetProperty(ref _tableNumberInput, value, ValidateTableNumber);
    }

    public SolbeLioLocationModel? OrderingLocation
    {
        get => _orderingLocation;
        private set => SetProperty(ref _orderingLocation, value);
    }

    public int? SelectedTableNumber
    {
        get => _selectedTableNumber;
        set => SetProperty(ref _selectedTableNumber, value);
    }

    public int? SelectedOrderTypeId
    {
        get => _selectedOrderTypeId;
        private set => SetProperty(ref _selectedOrderTypeId, value);
    }

    public bool IsLocationDescriptionVisible { get; }

    public IAsyncRelayCommand ScanResultCommand { get; }

    public ICommand EnterCodeManuallyCommand { get; }

    public IAsyncRelayCommand TableNumberSelectedCommand { get; }

    public IAsyncRelayCommand ConfirmSeatCommand { get; }

    public ICommand GoBackCommand { get; }

    public ICommand ChangeStoreCommand { get; }

    public ICommand EnableLocationServicesCommand { get; }


    public TableOrderingScannerViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ITableOrderingStartOrderService tableOrderingStartOrderService,
        INotificationToasterManager notificationToasterManager,
        ISolbeLioInstanceSettings instanceSettings,
        ITableOrderingLinkParser tableOrderingLinkParser,
        IMitarelLogger mitarelLogger,
        LocationsSubject locationsSubject,
        IPlatformService platformService,
        IGeoLocationService geoLocationService) : base(navigationService, popupService)
    {
        _tableOrderingStartOrderService = tableOrderingStartOrderService;
        _notificationToasterManager = notificationToasterManager;
        _tableOrderingLinkParser = tableOrderingLinkParser;
        _mitarelLogger = mitarelLogger;
        _locationsSubject = locationsSubject;
        _platformService = platformService;
        _geoLocationService = geoLocationService;
        _disposable = new CompositeDisposable();

        // Read once from the instance settings and never changed afterwards.
        IsLocationDescriptionVisible = instanceSettings.IsLocationDescriptionVisible;

        ScanResultCommand = new AsyncRelayCommand<ScanResult>(OnScanResultCommandAsync);
        EnterCodeManuallyCommand = new RelayCommand(OnEnterCodeManuallyCommand);
        TableNumberSelectedCommand = new AsyncRelayCommand(OnTableNumberSelectedCommandAsync);
        ConfirmSeatCommand = new AsyncRelayCommand(OnConfirmSeatCommandAsync);
        GoBackCommand = new RelayCommand(OnGoBackCommand);
        ChangeStoreCommand = new AsyncRelayCommand(OnChangeStoreCommandAsync);
        EnableLocationServicesCommand = new RelayCommand(OnEnableLocationServicesCommand);

        // Subscriptions start at construction, independent of InitializeAsync.
        SubscribeToObservables();
    }

    public async Task InitializeAsync(TableOrderingScannerNavigationModel navigationModel)
    {
        OrderingLocation = navigationModel.OrderingLocation;
        SelectedOrderTypeId = navigationModel.SelectedOrderTypeId;

        // Manual entry without a location asks the user to set one; with a location it goes
        // straight to the table number. Otherwise the camera scanner starts.
        CurrentState = navigationModel.IsEnteringManually
            ? OrderingLocation is null ? TableOrderingScannerState.LocationNotSet : TableOrderingScannerState.EnterTableNumber
            : TableOrderingScannerState.Scanning;

        // Nothing here is actually asynchronous; the method only satisfies the async
        // initialization contract.
        await Task.CompletedTask;
    }

    private void SubscribeToObservables()
    {
        _geoLocationService
            .ObserveLocationPermissions()
            .Subscribe(geolocationPermissions =>
            {
                // A null report counts as not granted, so only an explicit true permission yields
                // Granted.
                _geolocationPermissionsStatus = geolocationPermissions?.HasGeolocationPermissions is true
                    ? StoresPageGeolocationPermissionStatus.Granted
                    : StoresPageGeolocationPermissionStatus.NotGranted;
            })
            .DisposeWith(_disposable);

        _locationsSubject
            .Subscribe(OnLocationsUpdated)
            .DisposeWith(_disposable);
    }

    private void OnLocationsUpdated(IReadOnlyCollection<SolbeLioLocationModel> locations)
    {
        // The old subscriptions are disposed first, so only locations in the newest list are
        // watched.
        _locationsDisposable?.Dispose();
        // Each location's Distance changes are merged into one stream. Events pass only while
        // scanning and while permission has not been reported as not granted. The 1 ms throttle
        // collapses a burst of distance updates into one recomputation.
        _locationsDisposable = locations.Select(location => location
            .GetPropertyChangedObservable(nameof(SolbeLioLocationModel.Distance))
            .Where(_ => _geolocationPermissionsStatus is not StoresPageGeolocationPermissionStatus.NotGranted && CurrentState is TableOrderingScannerState.Scanning))
            .Merge()
            .Throttle(TimeSpan.FromMilliseconds(1))
            .Subscribe(x =>
            {
                // SelectedOrderTypeId must have a value here. If no location is available for that
                // order type, the state stays Scanning.
                OrderingLocation = _locationsSubject.Value.GetClosestAvailableLocation(SelectedOrderTypeId!.Value);
                if (OrderingLocation is not null)
                {
                    CurrentState = TableOrderingScannerState.EnterTableNumber;
                }
            });
    }

    private void OnGoBackCommand()
    {
        // Closes instead of stepping back when there is no earlier state, or the earlier state was
        // None, or it was LocationNotSet with permission granted. It also closes after returning
        // from Scanned to EnterTableNumber. Example: EnterTableNumber, then a table selection to
        // Scanned. The first GoBack restores EnterTableNumber and records Scanned as previous, so
        // a second GoBack closes.
        if (_previousState == null || _previousState == TableOrderingScannerState.None
            || (_previousState == TableOrderingScannerState.LocationNotSet && _geolocationPermissionsStatus == StoresPageGeolocationPermissionStatus.Granted)
            || (_previousState == TableOrderingScannerState.Scanned && CurrentState == TableOrderingScannerState.EnterTableNumber))
        {
            ClosePopup(new TableOrderingScannerResultModel(TableOrderingScannerResultType.None));
            
            return;
        }

        // Reached when the previous state was Scanned but the current one is not EnterTableNumber.
        // It returns to whichever entry mode produced the order model.
        if (_previousState == TableOrderingScannerState.Scanned)
        {
            CurrentState = _wasEnteredManually ? TableOrderingScannerState.EnterTableNumber : TableOrderingScannerState.Scanning;
        }
        else
        {
            // Clearing the model means ConfirmSeat needs a fresh scan or table selection after
            // stepping back.
            CurrentState = _previousState.Value;
            _startOrderModel = null;
        }
    }

    private async Task OnTableNumberSelectedCommandAsync()
    {
        // Empty or invalid input leaves SelectedTableNumber null, so the command does nothing.
        if (SelectedTableNumber is null)
        {
            return;
        }

        // An explicit order type wins; otherwise the first dine-in order type of the location
        // is used. OrderingLocation is assumed set in the manual entry state.
        var lunchOrderTypeId = SelectedOrderTypeId
                    ?? OrderingLocation.OrderTypes.OfType<NorratecOrderTypeModel>()
                        .FirstOrDefault(type => type.Category is OrderTypeCategory.DineIn)?.Id;

        // Only a toast is shown here; unlike HandleErrorAsync, nothing is logged.
        if (lunchOrderTypeId is null)
        {
            await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText);

            return;
        }

        // Only the location number, order type and table number are filled; the other model fields
        // stay null.
        _startOrderModel = new TableOrderingStartOrderModel(OrderingLocation.LocationNo, lunchOrderTypeId.Value, null, null, null, null, SelectedTableNumber);
        CurrentState = TableOrderingScannerState.Scanned;
        // GoBack reads this flag to return from Scanned to manual entry rather than to the
        // scanner.
        _wasEnteredManually = true;
    }

    private void ValidateTableNumber()
    {
        if (string.IsNullOrEmpty(TableNumberInput))
        {
            TableNumberValidationState = ValidationState.NotValidated;
            SelectedTableNumber = null;

            return;
        }

        // Accepts whole numbers from 1 to 9999. "12" gives Success with table 12, while "0",
        // "10000" and "abc" give Error and clear the selection.
        if (!int.TryParse(TableNumberInput, out var tableNumber) || tableNumber is < 1 or > 9999)
        {
            TableNumberValidationState = ValidationState.Error;
            SelectedTableNumber = null;

            return;
        }

        TableNumberValidationState = ValidationState.Success;
        SelectedTableNumber = tableNumber;
    }

    private async Task OnConfirmSeatCommandAsync()
    {
        // Relies on _startOrderModel and OrderingLocation being set, which the paths into Scanned
        // ensure.
        var response = await _tableOrderingStartOrderService.TryStartNewOrderAsync(_startOrderModel!, OrderingLocation!);

        if (response is TableOrderingStartOrderResponse.OrderStarted)
        {
            ClosePopup?.Invoke(new TableOrderingScannerResultModel(TableOrderingScannerResultType.OrderStarted));
        }
        else
        {
            // The popup stays open so the user can retry or go back.
            await HandleErrorAsync($"Cannot start the order: {response}");
        }
    }

    private void OnEnterCodeManuallyCommand()
    {
        CurrentState = OrderingLocation is null ? TableOrderingScannerState.LocationNotSet : TableOrderingScannerState.EnterTableNumber;
    }

    private async Task OnScanResultCommandAsync(ScanResult? scanResult)
    {
        // The command expects a non-null scan result.
        Result<TableOrderingStartOrderModel, Error> parsed
            = _tableOrderingLinkParser.Parse(scanResult!.Text);

        // A link that parses but carries no table number is rejected, and scanning resumes.
        if (parsed.IsFailure || parsed.Data.TableNo is null)
        {
            await HandleErrorAsync($"Error occured while parsing the scan result: {scanResult.Text}");

            CurrentState = TableOrderingScannerState.Scanning;
            return;
        }

        // The scanned location must appear in the currently published location list, matched by
        // LocationNo.
        var location = _locationsSubject.Value.FirstOrDefault(location => location.LocationNo == parsed.Data.LocationNo);
        if (location is null)
        {
            await HandleErrorAsync($"No such location: {parsed.Data.LocationNo}");

            CurrentState = TableOrderingScannerState.Scanning;
            return;
        }

        _startOrderModel = parsed.Data;
        // Marks the model as scanned, so GoBack from Scanned returns to the camera.
        _wasEnteredManually = false;
        OrderingLocation = location;
        SelectedTableNumber = parsed.Data.TableNo;
        CurrentState = TableOrderingScannerState.Scanned;
    }

    private void OnEnableLocationServicesCommand()
    {
        // Sends the user to the system settings; any permission change arrives later through
        // ObserveLocationPermissions.
        _platformService.ShowApplicationSystemSettingsUI();
    }

    private async Task OnChangeStoreCommandAsync()
    {
        // Without an order type the store picker cannot be opened, so the command does nothing.
        if (!SelectedOrderTypeId.HasValue)
        {
            return;
        }

        var popupResult = await _popupService
            .ShowPopupAsync<StoresViewModel, StoresPopupNavigationalModel, StoresPopupResultModel>(
                new StoresPopupNavigationalModel(SelectedOrderTypeId.Value));

        // A cancelled picker leaves the location and state unchanged.
        if (popupResult.SelectedLocation is null)
        {
            return;
        }

        OrderingLocation = popupResult.SelectedLocation;
        CurrentState = TableOrderingScannerState.EnterTableNumber;
    }

    /// <summary>
    /// The user sees only the generic error text; the detailed message goes to the log.
    /// </summary>
    private async Task HandleErrorAsync(string errorMessage)
    {
        await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText);

        _mitarelLogger.Error(new InvalidOperationException(errorMessage));
    }

    private void Dispose(bool disposing)
    {
        // Repeat calls return early, so the subscriptions are disposed only once.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
            _locationsDisposable?.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        // There is no finalizer, so disposal always takes the managed path.
        Dispose(disposing: true);
    }
}
