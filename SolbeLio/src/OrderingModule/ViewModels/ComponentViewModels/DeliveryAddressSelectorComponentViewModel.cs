/*
 * Drives the delivery-address step of ordering: the user picks a recent, saved, suggested or
 * nearby address, searches with autocomplete, adds a labelled address as a logged-in member, or
 * edits one, and the view model reports whether the step can be completed. Two values steer it:
 * CurrentFlow, the path the user chose, and State, the stage shown. GoNext maps that pair, plus
 * whether an address is selected, to the next State, and it runs whenever SelectedAddress changes
 * or SetCurrentFlow is called without its reset flag. Subscriptions made in the constructor keep
 * login status, recent and saved addresses and suggestions current, and Dispose releases them
 * together with the child nearby and guest view models. HandleDeliveryGoBackState and
 * HandleDeliveryNextStateAsync move between this step and its neighbours, each returning the order
 * step to go to.
 */
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;
using ObservableExtensions = MITAREL.Core.Extensions.ObservableExtensions;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using BusinessLogic.Interfaces.Delivery;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.CoreModule.ViewModels.ComponentViewModels;
using SolbeLio.OrderingModule.Enums;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;
using BusinessLogic.Interfaces.Models;
using ApiService.DTO.Enums;

namespace SolbeLio.OrderingModule.ViewModels.ComponentViewModels
{
    public sealed class DeliveryAddressSelectorComponentViewModel : NotifyPropertyChanged, IDisposable
    {
        #region Fields

        private readonly IAddressProviderBusinessLogic _addressProviderBusinessLogic;
        private readonly ISolbeLioMemberService _solbeLioMemberService;
        private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
        private readonly RecentDeliveryAddressesSubject _recentDeliveryAddressesSubject;
        private readonly IPopupService _popupService;
        private readonly CompositeDisposable _disposable;
        /// <summary>
        /// Holds only the change subscriptions for the current SelectedAddress; it is cleared on
        /// every selection change so edits to a previously selected address stop triggering
        /// validation.
        /// </summary>
        private readonly CompositeDisposable _addAddressDisposable;
        /// <summary>
        /// Read once from the instance settings at construction and passed to every autocomplete
        /// request.
        /// </summary>
        private readonly AddressProviderType _addressProviderType;
        private bool _isDisposed;

        private DeliveryAddressDetailsState _state;
        private string _searchText;
        private bool _isMemberLogged;
        private AddressDesignModel? _selectedAddress;
        private DeliveryAddressSelectorFlow _currentFlow;
        private ValidationState _buildingValidationState;
        private ValidationState _addressNameValidationState;
        #endregion
        public ConcurrentObservableList<AddressDesignModel> AddressSuggestions { get; } = [];

        public ConcurrentObservableList<AddressDesignModel> SavedAddresses { get; } = [];

        public ConcurrentObservableList<AddressDesignModel> RecentAddresses { get; } = [];

        public NearbyAddressComponentViewModel NearbyAddressComponentViewModel { get; }

        public GuestDataComponentViewModel GuestDataComponentViewModel { get; }

        /// <summary>
        /// Computed on every read rather than stored, so callers must raise its change notification
        /// by hand whenever an input changes, as the State setter and several handlers do.
        /// </summary>
        public bool IsCompleted => RefreshIsCompleted();

        public DeliveryAddressDetailsState State
        {
            get => _state;
            private set => SetProperty(ref _state, value, () => OnPropertyChanged(nameof(IsCompleted)));
        }

        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }

        public bool IsMemberLogged
        {
            get => _isMemberLogged;
            private set => SetProperty(ref _isMemberLogged, value);
        }

        public AddressDesignModel? SelectedAddress
        {
            get => _selectedAddress;
            private set => SetProperty(ref _selectedAddress, value, OnSelectedAddressChanged);
        }

        public DeliveryAddressSelectorFlow CurrentFlow
        {
            get => _currentFlow;
            private set => SetProperty(ref _currentFlow, value);
        }

        public ValidationState BuildingValidationState
        {
            get => _buildingValidationState;
            private set => SetProperty(ref _buildingValidationState, value);
        }

        public ValidationState AddressNameValidationState
        {
            get => _addressNameValidationState;
            private set => SetProperty(ref _addressNameValidationState, value);
        }

        #region Commands

        public ICommand SelectAddressFromSuggestionsCommand { get; }

        public ICommand SavedAddressSelectedCommand { get; }

        public ICommand SelectAddressForEditCommand { get; }

        public ICommand SelectRecentAddressCommand { get; }

        public ICommand AddLabelCommand { get; }

        public ICommand FocusSearchCommand { get; }

        public ICommand ValidateBuildingNumberCommand { get; }

        public ICommand ValidateAddressNameCommand { get; }

        #endregion

        public DeliveryAddressSelectorComponentViewModel(IAddressProviderBusinessLogic addressProviderBusinessLogic,
            ISolbeLioMemberService solbeLioMemberService,
            SolbeLioMemberSubject solbeLioMemberSubject,
            RecentDeliveryAddressesSubject recentDeliveryAddressesSubject,
            NearbyAddressComponentViewModel nearbyAddressComponentViewModel,
            ISolbeLioInstanceSettings instanceSettings,
            GuestDataComponentViewModel guestDataComponentViewModel,
            IPopupService popupService)
        {
            _addressProviderBusinessLogic = addressProviderBusinessLogic;
            _solbeLioMemberService = solbeLioMemberService;
            _solbeLioMemberSubject = solbeLioMemberSubject;
            _recentDeliveryAddressesSubject = recentDeliveryAddressesSubject;
            _popupService = popupService;

            NearbyAddressComponentViewModel = nearbyAddressComponentViewModel;
            GuestDataComponentViewModel = guestDataComponentViewModel;
            // The guest data entered here is kept on the child view model instead of being written
            // to the current order.
            GuestDataComponentViewModel.UpdateCurrentOrder = false;

            _disposable = new CompositeDisposable();
            _addAddressDisposable = new CompositeDisposable();
            // Nesting the per-address container in the main one lets a single Dispose release
            // both.
            _disposable.Add(_addAddressDisposable);

            CurrentFlow = DeliveryAddressSelectorFlow.SelectAddress;

            // The child view models are owned by this instance from here on and are disposed with
            // it.
            _disposable.Add(NearbyAddressComponentViewModel);
            _disposable.Add(GuestDataComponentViewModel);

            _addressProviderType = instanceSettings.SupportedAddressProvider;

            // The suggestion, saved and recent lists share one toggle handler, so one selection
            // rule covers all three.
            SelectAddressFromSuggestionsCommand = new RelayCommand<AddressDesignModel>(OnToggleAddressSelectionCommand);
            SavedAddressSelectedCommand = new RelayCommand<AddressDesignModel>(OnToggleAddressSelectionCommand);
            SelectRecentAddressCommand = new RelayCommand<AddressDesignModel>(OnToggleAddressSelectionCommand);
            SelectAddressForEditCommand = new RelayCommand<AddressDesignModel>(OnSelectAddressForEditCommand);
            // Adding a label only advances the state when starting from Default.
            AddLabelCommand = new RelayCommand(() => SetCurrentFlow(DeliveryAddressSelectorFlow.AddLabel, State != DeliveryAddressDetailsState.Default));
            FocusSearchCommand = new RelayCommand(OnFocusSearchCommand);
            ValidateBuildingNumberCommand = new RelayCommand<string>(OnBuildingNumberChanged);
            ValidateAddressNameCommand = new RelayCommand<string>(OnAddressNameChanged);

            SubscribeToObservables();
        }

        public OrderConfigState HandleDeliveryGoBackState()
        {
            // The target order step is chosen from the state before it is rewritten below. From
            // Default the flow leaves to OrderTypeSelection, from any deeper state it stays on
            // ConfirmStore.
            var orderConfigState = State == DeliveryAddressDetailsState.Default
                ? OrderConfigState.OrderTypeSelection
                : OrderConfigState.ConfirmStore;

            // Only two pairs step back to Search: a selection made while searching, and a new
            // address being labelled. Every other pair falls back to Default.
            State = (CurrentFlow, State) switch
            {
                (DeliveryAddressSelectorFlow.SearchAddress, DeliveryAddressDetailsState.Select) or
                (DeliveryAddressSelectorFlow.AddLabel, DeliveryAddressDetailsState.AddNew) => DeliveryAddressDetailsState.Search,
                _ => DeliveryAddressDetailsState.Default
            };

            // The switch above yields only Search or Default, so any selected address is cleared
            // here. Clearing it through the property runs OnSelectedAddressChanged, which resets
            // both validation states to NotValidated and drops the edit subscriptions.
            if (SelectedAddress is not null && State != DeliveryAddressDetailsState.Select)
            {
                SelectedAddress.IsSelected = false;
                SelectedAddress = null;
            }

            if (State == DeliveryAddressDetailsState.Default)
            {
                // The reset flag changes only the flow, so GoNext cannot overwrite the Default
                // state set above.
                SetCurrentFlow(DeliveryAddressSelectorFlow.SelectAddress, true);
            }

            return orderConfigState;
        }

        public async Task<OrderConfigState> HandleDeliveryNextStateAsync()
        {
            // Saving a new address is only done for a logged-in member in the AddNew stage. In
            // that stage GoNext has already required a selected address, which the null-forgiving
            // accesses rely on.
            if (State == DeliveryAddressDetailsState.AddNew && IsMemberLogged)
            {
                if (!await _solbeLioMemberService.AddAddressAsync(SelectedAddress!.Address))
                {
                    // On failure the selection and AddNew stage are kept, so the user can retry;
                    // either way the caller stays on DeliveryConfig.
                    await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(
                        new ToasterNavigationModel(ToasterState.Error, TextResources.DeliveryAddressSelectorPopupAddAddressFailedText));
                }
                else
                {
                    // The item is unselected before the property is nulled, so its row shows
                    // unselected. Setting State afterwards is safe because the null branch of
                    // OnSelectedAddressChanged does not call GoNext.
                    SelectedAddress!.IsSelected = false;
                    SelectedAddress = null;
                    State = DeliveryAddressDetailsState.Default;
                    SetCurrentFlow(DeliveryAddressSelectorFlow.SelectAddress, true);
                    // Clearing the text also feeds the throttled search pipeline, which then
                    // empties AddressSuggestions.
                    SearchText = string.Empty;
                }

                return OrderConfigState.DeliveryConfig;
            }

            if (SelectedAddress is null)
            {
                // Without the reset flag GoNext runs, and no SelectAddress case matches a null
                // selection, so State falls back to Default.
                SetCurrentFlow(DeliveryAddressSelectorFlow.SelectAddress);
            }

            return OrderConfigState.ConfirmStore;
        }

        #region Helper methods

        private void SubscribeToObservables()
        {
            // Keeps IsMemberLogged in step with the member stream; RefreshIsCompleted and the
            // AddNew save path both depend on it.
            _solbeLioMemberSubject.Subscribe(member => IsMemberLogged = member.IsMemberLogged()).DisposeWith(_disposable);

            // Addresses are sorted by LastUsed descending before filling the list, so the most
            // recently used address comes first.
            _recentDeliveryAddressesSubject
                .Select(addresses => addresses.OrderByDescending(address => address.LastUsed))
                .Subscribe(recentAddresses => RecentAddresses.ReplaceWith(
                    recentAddresses.Select(recentAddress => new AddressDesignModel(recentAddress.Address))))
                .DisposeWith(_disposable);

            // DistinctUntilChanged drops repeated text and Throttle waits for a pause in typing,
            // so one request is made per settled search term rather than per keystroke.
            this.GetPropertyChangedObservable(nameof(SearchText))
                .Select(_ => SearchText)
                .DistinctUntilChanged()
                .Throttle(AppConstants.SearchBarsThrottle)
                .SubscribeTask(SearchForAddressWithAutocompleteAsync)
                .DisposeWith(_disposable);

            // Read once, while the constructor runs, so saved addresses are observed only if the
            // member subscription above has already set the flag; a later login does not add this
            // subscription.
            if (IsMemberLogged)
            {
                _solbeLioMemberService.ObserveMemberDeliveryAddresses(CancellationToken.None)
                    .Subscribe(memberDeliveryAddresses => SavedAddresses.ReplaceWith(
                        memberDeliveryAddresses.Select(deliveryAddress => new AddressDesignModel(deliveryAddress))))
                    .DisposeWith(_disposable);
            }

            // Guest validity is part of IsCompleted, so its changes must be re-announced here.
            GuestDataComponentViewModel.GetPropertyChangedObservable(nameof(GuestDataComponentViewModel.IsValid))
                .Subscribe(_ => OnPropertyChanged(nameof(IsCompleted)))
                .DisposeWith(_disposable);
        }

        private bool RefreshIsCompleted()
        {
            if (State != DeliveryAddressDetailsState.AddNew)
            {
                // Because && binds tighter than ||, a direct selection needs a successful building
                // check, while a saved or recent item flagged IsSelected is enough on its own. For
                // example, a guest with a recent address selected and valid guest data is
                // complete, but the same guest with invalid data is not.
                return (SelectedAddress is not null && BuildingValidationState == ValidationState.Success ||
                       SavedAddresses.Any(address => address.IsSelected) ||
                       RecentAddresses.Any(address => address.IsSelected)) &&
                       (IsMemberLogged ||
                           GuestDataComponentViewModel.IsValid);
            }

            // A new address can only be saved by a logged-in member, so guest data does not count
            // here, and both the label and the building must be non-empty.
            return SelectedAddress is not null && IsMemberLogged
                   && !string.IsNullOrEmpty(SelectedAddress.Address.AddressName)
                   && !string.IsNullOrEmpty(SelectedAddress.Address.Building);
        }

        private void OnFocusSearchCommand()
        {
            // In the label flow, focusing search only changes the stage to Search and keeps the
            // AddLabel flow, so a later pick still leads to AddNew.
            if (CurrentFlow == DeliveryAddressSelectorFlow.AddLabel)
            {
                State = DeliveryAddressDetailsState.Search;
                return;
            }

            // GoNext is skipped when already in Search. From Default with nothing selected it
            // moves to Search, but with an address already selected no case matches and State
            // drops to Default.
            SetCurrentFlow(DeliveryAddressSelectorFlow.SearchAddress, State == DeliveryAddressDetailsState.Search);
        }

        private async Task SearchForAddressWithAutocompleteAsync(string searchText, CancellationToken cancellationToken)
        {
            // An empty term clears the list without a request.
            if (searchText.IsNullOrEmpty())
            {
                AddressSuggestions.Clear();
                return;
            }

            var autocompleteAddresses = await _addressProviderBusinessLogic.GetAutocompleteAddressesAsync(searchText, _addressProviderType);
            // A newer search term cancels this one while the request runs, so stale results are
            // discarded instead of overwriting the newer ones.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            AddressSuggestions.ReplaceWith(autocompleteAddresses.Select(address => new AddressDesignModel(address)));
        }

        private void OnSelectedAddressChanged()
        {
            _addAddressDisposable.Clear();
            if (SelectedAddress is null)
            {
                BuildingValidationState = ValidationState.NotValidated;
                AddressNameValidationState = ValidationState.NotValidated;
                return;
            }

            // Watches label, building and unit edits on the selected address and revalidates on
            // each. Unit itself is not validated, but its changes still refresh IsCompleted.
            SelectedAddress.Address.GetPropertyChangedObservable(nameof(SelectedAddress.Address.AddressName))
                .MergeMany(SelectedAddress.Address.GetPropertyChangedObservable(nameof(SelectedAddress.Address.Building)), SelectedAddress.Address.GetPropertyChangedObservable(nameof(SelectedAddress.Address.Unit)))
                .Subscribe(_ =>
                {
                    ValidateBuildingNumber(SelectedAddress.Address.Building);
                    ValidateAddressName(SelectedAddress.Address.AddressName);
                    OnPropertyChanged(nameof(IsCompleted));
                })
                .DisposeWith(_addAddressDisposable);

            // Validation runs before GoNext and the IsCompleted notification, so both see the
            // current validation states.
            ValidateBuildingNumber(SelectedAddress.Address.Building);
            ValidateAddressName(SelectedAddress.Address.AddressName);
            GoNext();
            OnPropertyChanged(nameof(IsCompleted));
        }

        /// <summary>
        /// Validates the value passed by the view rather than the one stored on the address, then
        /// re-announces IsCompleted and SelectedAddress so bindings refresh.
        /// </summary>
        private void OnBuildingNumberChanged(string buildingNumber)
        {
            ValidateBuildingNumber(buildingNumber);
            OnPropertyChanged(nameof(IsCompleted));
            OnPropertyChanged(nameof(SelectedAddress));
        }

        private void OnAddressNameChanged(string addressName)
        {
            ValidateAddressName(addressName);
            OnPropertyChanged(nameof(IsCompleted));
            OnPropertyChanged(nameof(SelectedAddress));
        }

        private void OnSelectAddressForEditCommand(AddressDesignModel nearbyAddress)
        {
            // The flow is switched with the reset flag so GoNext runs only once, when
            // SelectedAddress is assigned below; from Default that yields the Edit stage.
            SetCurrentFlow(DeliveryAddressSelectorFlow.Edit, true);
            UnselectAllSelectedAddresses();
            SelectedAddress = nearbyAddress;
        }

        private void OnToggleAddressSelectionCommand(AddressDesignModel selectedNearbyAddress)
        {
            // Selecting a new item first clears every recent and saved flag, keeping at most one
            // of them selected; deselecting an already selected item leaves the others as they
            // are.
            if (!selectedNearbyAddress.IsSelected)
            {
                UnselectAllSelectedAddresses();
            }

            selectedNearbyAddress.IsSelected = !selectedNearbyAddress.IsSelected;
            // Assigning the property runs OnSelectedAddressChanged, so a selection advances the
            // stage through GoNext and a deselection resets validation.
            SelectedAddress = selectedNearbyAddress.IsSelected
                ? selectedNearbyAddress
                : null;
        }

        private void ValidateBuildingNumber(string buildingNumber)
        {
            // Whitespace counts as empty: "  " gives Error, while "12A" gives Success.
            BuildingValidationState = string.IsNullOrWhiteSpace(buildingNumber)
                ? ValidationState.Error
                : ValidationState.Success;
        }

        private void ValidateAddressName(string addressName)
        {
            AddressNameValidationState = string.IsNullOrWhiteSpace(addressName)
                ? ValidationState.Error
                : ValidationState.Success;
        }

        private void UnselectAllSelectedAddresses()
        {
            foreach (var address in RecentAddresses)
            {
                address.IsSelected = false;
            }

            foreach (var address in SavedAddresses)
            {
                address.IsSelected = false;
            }
        }

        private void GoNext()
        {
            // Transition table keyed on flow, stage and whether an address is selected. For
            // example, AddLabel from Default with nothing selected goes to Search, and picking a
            // suggestion there, AddLabel with Search and an address, goes to AddNew. Any
            // combination not listed returns to Default.
            State = (CurrentFlow, State, SelectedAddress) switch
            {
                (DeliveryAddressSelectorFlow.AddLabel, DeliveryAddressDetailsState.Default, null) or
                    (DeliveryAddressSelectorFlow.SearchAddress, DeliveryAddressDetailsState.Default, null) => DeliveryAddressDetailsState.Search,
                (DeliveryAddressSelectorFlow.AddLabel, DeliveryAddressDetailsState.Search, not null) => DeliveryAddressDetailsState.AddNew,
                (DeliveryAddressSelectorFlow.Edit, DeliveryAddressDetailsState.Default, not null) => DeliveryAddressDetailsState.Edit,
                (DeliveryAddressSelectorFlow.SearchAddress, DeliveryAddressDetailsState.Search, not null) or
                    (DeliveryAddressSelectorFlow.SelectAddress, DeliveryAddressDetailsState.Default, not null) => DeliveryAddressDetailsState.Select,
                _ => DeliveryAddressDetailsState.Default
            };
        }

        /// <summary>
        /// The reset flag does not itself set State; it only skips GoNext, leaving State as it is.
        /// </summary>
        private void SetCurrentFlow(DeliveryAddressSelectorFlow flow, bool resetToDefault = false)
        {
            CurrentFlow = flow;
            if (!resetToDefault)
            {
                GoNext();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing, so the owned subscriptions and child view models are
            // disposed only once.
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

        #endregion
    }
}
