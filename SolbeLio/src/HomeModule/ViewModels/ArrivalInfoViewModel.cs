/*
 * Runs a popup that collects an arrival message for a placed order in up to two steps: picking an
 * arrival area, then filling in the details to collect, which are then sent through the ordering
 * service. InitializeAsync picks the first step from the navigation setup, and closes the popup at
 * once with a false result when the setup has neither areas nor details. Every step change goes
 * through the StateChange interaction, whose handler registered here stores CurrentPopupState;
 * CanSubmit and ButtonText are raised afterwards. Each change to the detail list rebuilds
 * subscriptions on the required details' values, so CanSubmit follows what the user types or
 * scans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using ReactiveUI;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Collections.Concurrent;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.DesignModels;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.NavigationModels;

namespace SolbeLio.HomeModule.ViewModels;

/// <summary>
/// Popup view model whose result carries true when an arrival message was sent and false when the
/// popup closed without one.
/// </summary>
public class ArrivalInfoViewModel : NorratecPopupViewModelBase<ArrivalInfoResultModel>, IInitializeWith<ArrivalInfoNavigationModel>
{
    private readonly ISolbeLioOrderingService _orderingService;
    private readonly INotificationToasterManager _notificationToasterManager;

    /// <summary>
    /// Owns the long-lived subscriptions, including the details container added in the constructor,
    /// so disposing it also ends the per-detail subscriptions.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Holds only the ProvidedValue subscriptions of the current required details and is cleared
    /// each time the detail list changes.
    /// </summary>
    private readonly CompositeDisposable _detailsDisposable;
    /// <summary>
    /// Area whose details are loaded in ArrivalDetails, compared by reference on submit; it stays
    /// null when the setup has no areas, and the message is then sent with a null area id.
    /// </summary>
    private MessageOnArrivalAreaModel? _currentlySelectedArrivalArea;
    private long _currentlyPlacedOrderId;
    private bool _isSending;

    public ArrivalInfoViewModel(IAppNavigationService navigationService, IPopupService popupService, ISolbeLioOrderingService orderingService, INotificationToasterManager notificationToasterManager) : base(navigationService, popupService)
    {
        _orderingService = orderingService;
        _notificationToasterManager = notificationToasterManager;

        _disposable = [];
        _detailsDisposable = [];

        _disposable.Add(_detailsDisposable);

        StateChange = new Interaction<ArrivalInfoPopupState, Unit>();
        ArrivalAreas = [];
        ArrivalDetails = [];

        AreaTappedCommand = new RelayCommand<ArrivalAreaDesignModel>(OnAreaTappedCommand);
        // The submit command's can-execute check reads CanSubmit at the moment it is queried.
        SubmitCommand = new AsyncRelayCommand(OnSubmitCommandAsync, () => CanSubmit);
        ScanCommand = new AsyncRelayCommand<ArrivalDetailDesignModel>(OnScanCommandAsync);
        // Going back is offered only on the details step and only when areas exist, because a
        // setup without areas opens directly on details and has no earlier step.
        GoBackCommand = new AsyncRelayCommand(OnGoBackCommandAsync, () => CurrentPopupState == ArrivalInfoPopupState.ArrivalDetails && !ArrivalAreas.IsNullOrEmpty());

        // Subscribing here, before InitializeAsync fills ArrivalDetails, makes the first AddRange
        // trigger the per-detail subscriptions.
        SubscribeToObservables();
    }

    public MessageOnArrivalSetupModel? ArrivalSetup { get; private set; }

    public ArrivalInfoPopupState CurrentPopupState { get; private set; }

    public ConcurrentObservableList<ArrivalAreaDesignModel> ArrivalAreas { get; }

    public ConcurrentObservableList<ArrivalDetailDesignModel> ArrivalDetails { get; }

    public Interaction<ArrivalInfoPopupState, Unit> StateChange { get; }

    /// <summary>
    /// Determines if the user can submit
    /// </summary>
    public bool CanSubmit
    {
        get
        {
            // On the area step one selected area is enough; on the details step every required
            // detail needs a non-empty value, and optional ones may stay empty. For example,
            // details A (required, "12") and B (required, empty) give false until B is filled. An
            // empty detail list gives true because All is true on an empty sequence.
            return CurrentPopupState switch
            {
                ArrivalInfoPopupState.ArrivalAreas when ArrivalAreas.Any(area => area.IsSelected) => true,
                ArrivalInfoPopupState.ArrivalDetails => ArrivalDetails.All(detail => !detail.DetailToCollect.IsRequired || !detail.ProvidedValue.IsNullOrEmpty()),
                _ => false
            };
        }
    }

    /// <summary>
    /// Shows the continue text on the area step and the confirm text on the details step.
    /// </summary>
    public string ButtonText => CurrentPopupState == ArrivalInfoPopupState.ArrivalAreas ? TextResources.ArrivalInfoPopupAreaContinueButtonText : TextResources.ArrivalInfoPopupAreaConfirmButtonText;

    public bool IsSending
    {
        get => _isSending;
        private set => SetProperty(ref _isSending, value);
    }

    public ICommand AreaTappedCommand { get; }

    public ICommand SubmitCommand { get; }

    public ICommand GoBackCommand { get; }

    public ICommand ScanCommand { get; }

    public async Task InitializeAsync(ArrivalInfoNavigationModel navigationData)
    {
        ArrivalSetup = navigationData.Setup;
        _currentlyPlacedOrderId = navigationData.CurrentlyPlacedOrderId;

        // If arrival areas is not null or empty, show area selection first
        if (!ArrivalSetup.ArrivalAreas.IsNullOrEmpty())
        {
            ArrivalAreas.AddRange(ArrivalSetup.ArrivalAreas.Select(area => new ArrivalAreaDesignModel(area)));
            await HandleChangeStateAsync(ArrivalInfoPopupState.ArrivalAreas);
            return;
        }

        // Otherwise, if details to collect is not empty, show the first step of arrival message
        if (!ArrivalSetup.DetailsToCollect.IsNullOrEmpty())
        {
            ArrivalDetails.AddRange(CreateArrivalDetailsDesignModels(ArrivalSetup.DetailsToCollect));
            await HandleChangeStateAsync(ArrivalInfoPopupState.ArrivalDetails);
            return;
        }

        // If for some reasons both areas and details to collect are null or empty, close the popup.
        ClosePopup(new ArrivalInfoResultModel(false));
    }

    private void SubscribeToObservables()
    {
        // Stores the requested state and completes the interaction with Unit so the awaiting
        // HandleChangeStateAsync can continue; the registration is disposed with _disposable.
        StateChange.RegisterHandler(interaction =>
        {
            CurrentPopupState = interaction.Input;
            interaction.SetOutput(Unit.Default);
        }).DisposeWith(_disposable);

        // Both the AddRange in InitializeAsync and the ReplaceWith on submit go through this, so
        // the watched details always match the current list.
        ArrivalDetails.CollectionChangedObservable.Subscribe(_ =>
        {
            SubscribeToDetailsObservables();
        }).DisposeWith(_disposable);
    }

    private void SubscribeToDetailsObservables()
    {
        // Clearing first disposes the subscriptions on details that were replaced, so none are
        // duplicated.
        _detailsDisposable.Clear();

        // Only required details are watched, since optional values never change CanSubmit.
        foreach (var arrivalDetailsDesignModel in ArrivalDetails.Where(detail => detail.DetailToCollect.IsRequired))
        {
            // WhenAnyValue also emits the current value on subscribe, so CanSubmit is raised once
            // per detail right away.
            arrivalDetailsDesignModel.WhenAnyValue(detail => detail.ProvidedValue)
                                     .Subscribe(_ => OnPropertyChanged(nameof(CanSubmit)))
                                     .DisposeWith(_detailsDisposable);
        }
    }

    private async Task OnSubmitCommandAsync()
    {
        // If details has been provided, send the message
        if (CurrentPopupState == ArrivalInfoPopupState.ArrivalDetails)
        {
            await SendMessageAsync();
            return;
        }

        // Otherwise, set the new areas, update the details to collect of the selected area
        var currentlySelectedArea = ArrivalAreas.First(area => area.IsSelected).ArrivalAreaModel;

        // If the currently selected area has changed, update the currently selected area and the details to collect
        if (_currentlySelectedArrivalArea != currentlySelectedArea)
        {
            // ReplaceWith raises a collection change, which rebuilds the required-detail
            // subscriptions.
            ArrivalDetails.ReplaceWith(CreateArrivalDetailsDesignModels(currentlySelectedArea.DetailsToCollect));
            _currentlySelectedArrivalArea = currentlySelectedArea;
        }

        // Go to the next state, which is the details info.
        await HandleChangeStateAsync(ArrivalInfoPopupState.ArrivalDetails);
    }

    /// <summary>
    /// On success the popup closes with true before the shell success toast is shown; on failure an
    /// error toast appears inside the popup and the popup stays open so the user can retry.
    /// IsSending is reset on both paths.
    /// </summary>
    private async Task SendMessageAsync()
    {
        IsSending = true;

        // Sends the detail design models themselves, with the area id when an area was chosen.
        var isSuccess = await _orderingService.SendMessageOnArrivalAsync(_currentlyPlacedOrderId,
                                                                         ArrivalDetails,
                                                                         _currentlySelectedArrivalArea?.Id);

        if (isSuccess)
        {
            ClosePopup(new ArrivalInfoResultModel(true));

            await _notificationToasterManager.ShowNotificationAsync(ToasterState.Success,
                                                                    TextResources.ArrivalInfoPopupSuccessText,
                                                                    null, NotificationToasterType.Shell);

            IsSending = false;
            return;
        }

        await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error,
                                                                TextResources.GenericErrorText,
                                                                null, NotificationToasterType.Popup);

        IsSending = false;
    }

    /// <summary>
    /// Makes selection exclusive by comparing each area with the tapped one by reference; a null
    /// argument clears every selection.
    /// </summary>
    private void OnAreaTappedCommand(ArrivalAreaDesignModel? tappedArea)
    {
        foreach (var area in ArrivalAreas)
        {
            area.IsSelected = area == tappedArea;
        }

        OnPropertyChanged(nameof(CanSubmit));
    }

    private async Task OnGoBackCommandAsync()
    {
        // ArrivalDetails and the chosen area are left as they are, so continuing with the same
        // area brings back what was entered.
        await HandleChangeStateAsync(ArrivalInfoPopupState.ArrivalAreas);
    }

    /// <summary>
    /// An empty scanned value, such as from closing the scanner without a result, leaves the
    /// detail's current value as it is.
    /// </summary>
    private async Task OnScanCommandAsync(ArrivalDetailDesignModel? detail)
    {
        // Open the aimer to retrieve the desired scanned value.
        var result = await _popupService.ShowPopupAsync<ArrivalInfoDetailScannerViewModel, ArrivalInfoDetailScannerResultModel>();

        if (result.ScannedValue.IsNullOrEmpty())
        {
            return;
        }

        // For a required detail this triggers its WhenAnyValue subscription, which raises
        // CanSubmit.
        detail.ProvidedValue = result.ScannedValue;
    }

    /// <summary>
    /// Handles the interaction with the view to update the current popup state.
    /// </summary>
    /// <param name="state">The new state.</param>
    /// <returns>The associated task.</returns>
    private async Task HandleChangeStateAsync(ArrivalInfoPopupState state)
    {
        // Awaiting the interaction first makes CanSubmit and ButtonText read the new state when
        // they are raised.
        await StateChange.Handle(state);

        OnPropertyChanged(nameof(CanSubmit));
        OnPropertyChanged(nameof(ButtonText));
    }

    /// <summary>
    /// The query is deferred and runs when AddRange or ReplaceWith enumerates it.
    /// </summary>
    private static IEnumerable<ArrivalDetailDesignModel> CreateArrivalDetailsDesignModels(IEnumerable<MessageOnArrivalDetailToCollectModel> detailsToCollect)
    {
        return detailsToCollect
               .Where(details => Enum.IsDefined(details.DataType)) // Other (custom) types are not supported in mobile apps.
               .Select(detail => new ArrivalDetailDesignModel(detail));
    }
}
