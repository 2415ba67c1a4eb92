/*
 * A step-by-step popup flow is driven by CurrentState. The user picks an order type. Next comes a
 * delivery address, a store or a table, then a pickup time. After that the order is started and
 * the popup closes with a Confirm result. Three injected component view models do the per-step
 * work and are wired together by property-change subscriptions: location and order-type changes
 * flow from the location component into the pickup-time component. Those same changes re-raise the
 * computed IsMainButtonEnabled and IsMainButtonVisible. InitializeAsync must run after
 * construction to reset the step and build the order-type list. Disposing the view model disposes
 * the components and every subscription together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models;
using BusinessLogic.Interfaces.FutureOrdering;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.DesignModels;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;
using SolbeLio.StoresModule.NavigationModels;
using SolbeLio.StoresModule.Subjects;
using SolbeLio.StoresModule.ViewModels;
using ApiService.Services.Subjects;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using CommunityToolkit.Mvvm.Input;
using ApiService.DTO.Enums;

namespace SolbeLio.OrderingModule.ViewModels;

/// <summary>
/// The popup's result is an OrderConfigResultModel, passed to ClosePopup with Confirm after an
/// order start or a table scan, or with None when no order type is selected.
/// </summary>
public sealed class OrderConfigViewModel : NorratecPopupViewModelBase<OrderConfigResultModel>, IInitializeWith<OrderConfigNavigationModel>, IDisposable
{
    private readonly SolbeLioCurrentOrder _solbeLioCurrentOrder;
    private readonly ITableOrderingService _tableOrderingService;
    private readonly ApiInfoSubject _apiInfoSubject;
    private readonly LocationsSubject _locationsSubject;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly IAsyncHelper _asyncHelper;
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Updated from each ApiInfoSubject emission. It is read only in OnOrderTypeSelected, so
    /// IsDineInSelected is left untouched while the feature is off.
    /// </summary>
    private bool _isTableOrderingEnabled;
    /// <summary>
    /// Lets Dispose run its work only once.
    /// </summary>
    private bool _isDisposed;
    private OrderConfigState _currentState;
    private bool _isDineInSelected;
    private bool _isLoading;
    private OrderTypeSelectorState _orderTypeSelectorState;
    /// <summary>
    /// Starts as an empty list so the setter's SequenceEqual and the loop in OnOrderTypeSelected
    /// work before InitializeAsync fills it.
    /// </summary>
    private ICollection<OrderTypeDesignModel> _orderTypesDesignModels = new List<OrderTypeDesignModel>();
    /// <summary>
    /// Selection is stored as IsSelected flags on the design models rather than in a field. It is
    /// null while the list is empty or nothing is flagged.
    /// </summary>
    private OrderTypeDesignModel? SelectedOrderTypeDesignModel => OrderTypesDesignModels?.FirstOrDefault(orderType => orderType.IsSelected);

    /// <summary>
    /// Both are recomputed on every read and raise no change themselves. The setters and
    /// subscriptions below must call OnPropertyChanged for them whenever an input they read
    /// changes.
    /// </summary>
    public bool IsMainButtonEnabled => GetMainButtonIsEnabled();
    public bool IsMainButtonVisible => GetMainButtonIsVisible();

    public DeliveryAddressSelectorComponentViewModel DeliveryAddressSelectorComponentViewModel { get; }
    public LocationConfigComponentViewModel LocationConfigComponentViewModel { get; }
    public SelectPickUpTimeComponentViewModel SelectPickUpTimeComponentViewModel { get; }

    public ICollection<OrderTypeDesignModel> OrderTypesDesignModels
    {
        get => _orderTypesDesignModels;
        private set
        {
            // Replacing the list is skipped when the new one has the same items in the same order,
            // so no change notification is raised for an identical list.
            if (!value.SequenceEqual(OrderTypesDesignModels))
            {
                SetProperty(ref _orderTypesDesignModels, value);
            }
        }
    }

    public OrderConfigState CurrentState
    {
        get => _currentState;
        // Both button properties depend on the step, so they are re-raised here. Position
        // listening in the nearby-address component is on only while the step is DeliveryConfig
        // and off for every other step.
        private set => SetProperty(ref _currentState, value, () =>
        {
            OnPropertyChanged(nameof(IsMainButtonEnabled));
            OnPropertyChanged(nameof(IsMainButtonVisible));
            DeliveryAddressSelectorComponentViewModel.NearbyAddressComponentViewModel.IsListeningForPositionChanges = value == OrderConfigState.DeliveryConfig;
        });
    }

    public bool IsDineInSelected
    {
        get { return _isDineInSelected; }
        private set { SetProperty(ref _isDineInSelected, value); }
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public OrderTypeSelectorState OrderTypeSelectorState
    {
        get { return _orderTypeSelectorState; }
        // Button visibility requires LocationsAvailable, so it is re-raised whenever this state
        // changes.
        private set { SetProperty(ref _orderTypeSelectorState, value, () => OnPropertyChanged(nameof(IsMainButtonVisible))); }
    }

    public ICommand MainButtonCommand { get; }
    public ICommand GoBackCommand { get; }
    public ICommand ScheduleForLaterCommand { get; }
    public RelayCommand<OrderTypeDesignModel> OrderTypeSelectedCommand { get; }
    public ICommand ScanQrCodeCommand { get; }
    public ICommand EnterManuallyCommand { get; }
    public ICommand SeeStoresCommand { get; }

    /// <summary>
    /// The component view models are added to _disposable so they are disposed with this view
    /// model. Subscriptions are set up last, after the component properties are assigned.
    /// </summary>
    public OrderConfigViewModel(IAppNavigationService navigationService, IPopupService popupService,
        SolbeLioCurrentOrder solbeLioCurrentOrder, ITableOrderingService tableOrderingService, ApiInfoSubject apiInfoSubject, LocationsSubject locationsSubject,
            DeliveryAddressSelectorComponentViewModel deliveryAddressSelectorComponentViewModel,
            LocationConfigComponentViewModel locationConfigComponentViewModel, SelectPickUpTimeComponentViewModel selectPickUpTimeComponentViewModel,
            INotificationToasterManager notificationToasterManager, IAsyncHelper asyncHelper) : base(navigationService, popupService)
    {
        _solbeLioCurrentOrder = solbeLioCurrentOrder;
        _tableOrderingService = tableOrderingService;
        _apiInfoSubject = apiInfoSubject;
        _locationsSubject = locationsSubject;
        _notificationToasterManager = notificationToasterManager;
        _asyncHelper = asyncHelper;
        _disposable = new CompositeDisposable();

        DeliveryAddressSelectorComponentViewModel = deliveryAddressSelectorComponentViewModel;
        LocationConfigComponentViewModel = locationConfigComponentViewModel;
        SelectPickUpTimeComponentViewModel = selectPickUpTimeComponentViewModel;

        _disposable.Add(DeliveryAddressSelectorComponentViewModel);
        _disposable.Add(LocationConfigComponentViewModel);
        _disposable.Add(SelectPickUpTimeComponentViewModel);
        MainButtonCommand = new AsyncRelayCommand(OnMainButtonClickedCommandAsync);
        OrderTypeSelectedCommand = new RelayCommand<OrderTypeDesignModel>(OnOrderTypeSelected);
        GoBackCommand = new RelayCommand(OnGoBackCommand);
        ScheduleForLaterCommand = new RelayCommand(OnScheduleForLaterCommand);
        ScanQrCodeCommand = new AsyncRelayCommand(OnScanQrCodeCommandAsync);
        EnterManuallyCommand = new AsyncRelayCommand(OnEnterManuallyCommandAsync);
        SeeStoresCommand = new AsyncRelayCommand(OnSeeStoresCommandAsync);

        SubscribeToObservables();
    }

    public async Task InitializeAsync(OrderConfigNavigationModel navigationModel)
    {
        // Every initialization restarts at type selection. The selector state is overwritten right
        // after by GetOrderTypeSelectorState.
        CurrentState = OrderConfigState.OrderTypeSelection;
        OrderTypeSelectorState = OrderTypeSelectorState.LocationsAvailable;

        // A preselected location narrows the flow to that single location; otherwise all locations
        // currently held by the subject are considered.
        IReadOnlyCollection<SolbeLioLocationModel> locations = navigationModel.PreselectedLocation != null ? [navigationModel.PreselectedLocation] : _locationsSubject.Value;

        OrderTypeSelectorState = GetOrderTypeSelectorState(locations);

        // With no orderable location the type list stays empty and the main button stays hidden,
        // since the selector state is not LocationsAvailable.
        if (OrderTypeSelectorState is OrderTypeSelectorState.NoLocations)
        {
            return;
        }

        FillOrderTypesDesignModels(locations);

        // Defaults to the first type, which is the alphabetically first description because
        // FillOrderTypesDesignModels sorts by it.
        if (OrderTypesDesignModels.Any())
        {
            OnOrderTypeSelected(OrderTypesDesignModels.First());
        }

        // A preselected type replaces the default, and First throws if its id is not in the filled
        // list. The flow then skips ahead to DeliveryConfig for delivery types or ConfirmStore
        // otherwise, and forces LocationsAvailable even when only future ordering was found.
        if (navigationModel.PreselectedOrderTypeId is not null)
        {
            OnOrderTypeSelected(OrderTypesDesignModels.First(orderType => orderType.OrderTypeId == navigationModel.PreselectedOrderTypeId));
            CurrentState = SelectedOrderTypeDesignModel!.Category == OrderTypeCategory.Delivery ? OrderConfigState.DeliveryConfig : OrderConfigState.ConfirmStore;
            OrderTypeSelectorState = OrderTypeSelectorState.LocationsAvailable;
        }

        // Runs after the order type has already been passed to the location component by
        // OnOrderTypeSelected.
        if (navigationModel.PreselectedLocation != null)
        {
            LocationConfigComponentViewModel.PreselectLocation(navigationModel.PreselectedLocation);
        }
        // Nothing above awaits, so the task completes synchronously.
        await Task.CompletedTask;
    }

    private void SubscribeToObservables()
    {
        // A change to any of these three component properties makes the view re-read the enabled
        // state.
        Observable.Merge(DeliveryAddressSelectorComponentViewModel.GetPropertyChangedObservable(nameof(DeliveryAddressSelectorComponentViewModel.IsCompleted)),
                         SelectPickUpTimeComponentViewModel.GetPropertyChangedObservable(nameof(SelectPickUpTimeComponentViewModel.RequireSelectedPickupTime)),
                         SelectPickUpTimeComponentViewModel.GetPropertyChangedObservable(nameof(SelectPickUpTimeComponentViewModel.SelectedPickUpTime))
                        )
                  .Subscribe(_ => OnPropertyChanged(nameof(IsMainButtonEnabled)))
                  .DisposeWith(_disposable);

        // Keeps the pickup-time component on the same location. Visibility is re-raised because
        // the ConfirmStore step hides the button until a location is chosen.
        LocationConfigComponentViewModel.GetPropertyChangedObservable(nameof(LocationConfigComponentViewModel.SelectedLocation))
            .Subscribe(_ =>
            {
                SelectPickUpTimeComponentViewModel.SelectedLocation = LocationConfigComponentViewModel.SelectedLocation;
                OnPropertyChanged(nameof(IsMainButtonVisible));
            })
            .DisposeWith(_disposable);

        // Mirrors the location component's order type into the pickup-time component.
        LocationConfigComponentViewModel.GetPropertyChangedObservable(nameof(LocationConfigComponentViewModel.SelectedOrderType))
            .Subscribe(_ => SelectPickUpTimeComponentViewModel.SelectedOrderType = LocationConfigComponentViewModel.SelectedOrderType)
            .DisposeWith(_disposable);

        LocationConfigComponentViewModel.GetPropertyChangedObservable(nameof(LocationConfigComponentViewModel.GeolocationPermissionStatus))
            .Subscribe(_ => OnPropertyChanged(nameof(IsMainButtonVisible)))
            .DisposeWith(_disposable);

        // Each API info emission refreshes whether table ordering is available.
        _apiInfoSubject
            .Subscribe(apiInfo => _isTableOrderingEnabled = apiInfo.HasFeature(Feature.TableOrdering))
            .DisposeWith(_disposable);
    }

    private async Task OnSeeStoresCommandAsync()
    {
        await _popupService.ShowPopupAsync<StoresViewModel, StoresPopupResultModel>();
    }

    /// <summary>
    /// For example, in OrderTimeSelection with a pickup time required but none chosen, the result
    /// is false. Otherwise, while the delivery component is in AddNew, Select or Edit, the result
    /// is its IsCompleted in any step. In other delivery states the button is enabled everywhere
    /// except DeliveryConfig.
    /// </summary>
    private bool GetMainButtonIsEnabled()
    {
        if (CurrentState == OrderConfigState.OrderTimeSelection && SelectPickUpTimeComponentViewModel.RequireSelectedPickupTime &&
            SelectPickUpTimeComponentViewModel.SelectedPickUpTime == null)
        {
            return false;
        }

        return DeliveryAddressSelectorComponentViewModel.State is
                   DeliveryAddressDetailsState.AddNew or
                   DeliveryAddressDetailsState.Select or
                   DeliveryAddressDetailsState.Edit
                 ? DeliveryAddressSelectorComponentViewModel.IsCompleted
                 : CurrentState != OrderConfigState.DeliveryConfig;
    }

    /// <summary>
    /// Hidden for NoLocations and OnlyFutureOrdering, and in the ConfirmStore step until a location
    /// is selected.
    /// </summary>
    private bool GetMainButtonIsVisible()
    {
        return OrderTypeSelectorState == OrderTypeSelectorState.LocationsAvailable &&
               (CurrentState != OrderConfigState.ConfirmStore || LocationConfigComponentViewModel.SelectedLocation != null);
    }

    private void FillOrderTypesDesignModels(IReadOnlyCollection<SolbeLioLocationModel> locations)
    {
        var orderTypesSimple = new List<OrderTypeDesignModel>();

        // Removes duplicates by Id, so a type offered by several locations appears once, keeping
        // the first occurrence's description and category. The Where is evaluated lazily against
        // the list being filled, so later duplicates are skipped as they are reached.
        foreach (var orderType in GetAvailableOrderTypes(locations).Where(orderType => orderTypesSimple.All(orderTypeDesignModel => orderTypeDesignModel.OrderTypeId != orderType.Id)))
        {
            orderTypesSimple.Add(new OrderTypeDesignModel(orderType.Id, orderType.Description, orderType.Category));
        }

        // Sorted by description; the setter then ignores the result if it matches the current
        // list.
        OrderTypesDesignModels = [.. orderTypesSimple.OrderBy(orderType => orderType.OrderTypeDescription)];
    }

    /// <summary>
    /// A type qualifies if the location can order now and the type allows ordering for now, or the
    /// location can order ahead and the type allows later. The third clause admits every type of a
    /// location with future ordering available, regardless of the type's own availability.
    /// </summary>
    private static IEnumerable<INorratecOrderTypeModel> GetAvailableOrderTypes(IReadOnlyCollection<SolbeLioLocationModel> locations)
    {
        return locations
            .Select(location => location.OrderTypes.Where(orderType =>
            {
                var orderTypeOrderingAvailability = orderType.GetOrderingAvailability();

                return location.CanOrderNow && orderTypeOrderingAvailability.HasFlag(NorratecOrderTypeOrderingAvailability.OrderForNow) ||
                       location.CanOrderAhead && orderTypeOrderingAvailability.HasFlag(NorratecOrderTypeOrderingAvailability.OrderForLater) ||
                       location.IsFutureOrderingAvailable;
            }))
            .SelectMany(orderTypes => orderTypes)
            .ToList();
    }

    /// <summary>
    /// For example, if no location can order now but one has future ordering, the result is
    /// OnlyFutureOrdering. The property is also assigned here as a side effect before the value is
    /// returned.
    /// </summary>
    private OrderTypeSelectorState GetOrderTypeSelectorState(IReadOnlyCollection<SolbeLioLocationModel> locations)
    {
        if (!locations.Any(location => location.CanOrderNow || location.IsFutureOrderingAvailable))
        {
            return OrderTypeSelectorState.NoLocations;
        }

        var result = locations.Any(location => location.CanOrderNow) ? OrderTypeSelectorState.LocationsAvailable : OrderTypeSelectorState.OnlyFutureOrdering;

        OrderTypeSelectorState = result;

        return result;
    }

    /// <summary>
    /// ConfirmStore goes back to DeliveryConfig only for delivery types. The delivery component
    /// decides where DeliveryConfig returns. BringToTheTable, SelectLocation, ConfirmStore for
    /// non-delivery types and any other state fall back to OrderTypeSelection.
    /// </summary>
    private void OnGoBackCommand()
    {
        CurrentState = CurrentState switch
        {
            OrderConfigState.ConfirmStore when SelectedOrderTypeDesignModel?.Category == OrderTypeCategory.Delivery => OrderConfigState.DeliveryConfig,
            OrderConfigState.BringToTheTable => OrderConfigState.OrderTypeSelection,
            OrderConfigState.OrderTimeSelection => OrderConfigState.ConfirmStore,
            OrderConfigState.DeliveryConfig => DeliveryAddressSelectorComponentViewModel.HandleDeliveryGoBackState(),
            _ => OrderConfigState.OrderTypeSelection
        };
    }

    /// <summary>
    /// Leaves the future-only view so the type list and main button become available.
    /// </summary>
    private void OnScheduleForLaterCommand()
    {
        OrderTypeSelectorState = OrderTypeSelectorState.LocationsAvailable;
    }

    private async Task OnEnterManuallyCommandAsync()
    {
        await TryScanningTableOrderingAsync(isEnteringManually: true);
    }

    private async Task OnScanQrCodeCommandAsync()
    {
        await TryScanningTableOrderingAsync(isEnteringManually: false);
    }

    /// <summary>
    /// Requires a selected order type, enforced by the null-forgiving operator. Any scan result
    /// other than None closes the popup with Confirm; None leaves it open.
    /// </summary>
    private async Task TryScanningTableOrderingAsync(bool isEnteringManually)
    {
        var scanResult = await _tableOrderingService.TryScanTableQrCodeAsync(TableOrderingType.StartOrder, LocationConfigComponentViewModel.SelectedLocation, SelectedOrderTypeDesignModel!.OrderTypeId, isEnteringManually);

        if (scanResult.Type is not TableOrderingScannerResultType.None)
        {
            ClosePopup(new OrderConfigResultModel(OrderConfigResult.Confirm));
        }
    }

    /// <summary>
    /// Flags exactly the tapped type, matched by id, so at most one design model is selected at a
    /// time.
    /// </summary>
    private void OnOrderTypeSelected(OrderTypeDesignModel tappedOrderType)
    {
        foreach (var orderType in OrderTypesDesignModels)
        {
            orderType.IsSelected = orderType.OrderTypeId == tappedOrderType.OrderTypeId;
        }

        LocationConfigComponentViewModel.OnSelectedOrderTypeDesignModelChanged(tappedOrderType);

        // While table ordering is off, IsDineInSelected keeps its previous value.
        if (_isTableOrderingEnabled)
        {
            IsDineInSelected = tappedOrderType.Category == OrderTypeCategory.DineIn;
        }
    }

    /// <summary>
    /// Without a selected type, the popup closes with None and a generic error toast is fired
    /// without awaiting it. Otherwise each press advances CurrentState one step, and the
    /// OrderTimeSelection step ends the flow.
    /// </summary>
    private async Task OnMainButtonClickedCommandAsync()
    {
        if (SelectedOrderTypeDesignModel == null)
        {
            ClosePopup(new OrderConfigResultModel(OrderConfigResult.None));

            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText), mode: AsyncMode.None);

            return;
        }

        switch (CurrentState)
        {
            case OrderConfigState.OrderTypeSelection:
                if (SelectedOrderTypeDesignModel.Category == OrderTypeCategory.Delivery)
                {
                    CurrentState = OrderConfigState.DeliveryConfig;
                    break;
                }

                if (SelectedOrderTypeDesignModel.Category == OrderTypeCategory.DineIn)
                {
                    CurrentState = OrderConfigState.BringToTheTable;
                    break;
                }

                // Types that are neither delivery nor dine-in let the delivery component choose
                // the next step. IsLoading brackets that await.
                IsLoading = true;
                CurrentState = await DeliveryAddressSelectorComponentViewModel.HandleDeliveryNextStateAsync();
                IsLoading = false;

                break;

            // This step is accepted only while the delivery component is adding a new address; any
            // other delivery state throws.
            case OrderConfigState.SelectLocation:
                if (DeliveryAddressSelectorComponentViewModel.State != DeliveryAddressDetailsState.AddNew)
                {
                    throw new ArgumentOutOfRangeException(nameof(CurrentState), CurrentState, $"{CurrentState} is not supported.");
                }

                IsLoading = true;
                CurrentState = await DeliveryAddressSelectorComponentViewModel.HandleDeliveryNextStateAsync();
                IsLoading = false;

                break;

            case OrderConfigState.DeliveryConfig:
                IsLoading = true;
                CurrentState = await DeliveryAddressSelectorComponentViewModel.HandleDeliveryNextStateAsync();
                IsLoading = false;

                break;

            // Store confirmation and table selection both lead to choosing the pickup time.
            case OrderConfigState.ConfirmStore:
            case OrderConfigState.BringToTheTable:
                CurrentState = OrderConfigState.OrderTimeSelection;

                break;

            case OrderConfigState.OrderTimeSelection:
                StartOrder();

                ClosePopup(new OrderConfigResultModel(OrderConfigResult.Confirm));
                break;

            // States without a case here are rejected by throwing.
            default:
                throw new ArgumentOutOfRangeException(nameof(CurrentState), CurrentState, $"{CurrentState} is not supported.");
        }

    }


    /// <summary>
    /// Called only from the OrderTimeSelection step. It reads the selected location and order type
    /// directly, so both are expected to be set by then.
    /// </summary>
    private void StartOrder()
    {
        // First throws if the selected order type is not an NorratecOrderTypeModel of the selected
        // location. The pickup time is passed only for orders scheduled for later, and the
        // delivery address only when one is selected.
        _solbeLioCurrentOrder.StartOrder(LocationConfigComponentViewModel.SelectedLocation, LocationConfigComponentViewModel.SelectedLocation.OrderTypes.OfType<NorratecOrderTypeModel>().First(orderType => orderType.Id == LocationConfigComponentViewModel.SelectedOrderType.Id),
                                           SelectPickUpTimeComponentViewModel.PickUpTimeType == PickUpTimeType.OrderForLater ? SelectPickUpTimeComponentViewModel.SelectedPickUpTime : null, DeliveryAddressSelectorComponentViewModel.SelectedAddress?.Address,
                                           DeliveryAddressSelectorComponentViewModel.GuestDataComponentViewModel.GuestData);
    }

    /// <summary>
    /// A second call returns early. Disposing the composite disposes the three components and all
    /// subscriptions made in SubscribeToObservables.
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

    /// <summary>
    /// The class declares no finalizer, so this is the only caller and always passes true.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
