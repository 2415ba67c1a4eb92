/*
 * Drives an add-address form. Text typed into SearchText goes to the address provider's
 * autocomplete after a pause, and the results fill AddressSuggestions. Picking a suggestion or a
 * nearby address sets SelectedAddress, which copies its name, building, unit and drop-off
 * instructions into editable properties. While an address is selected, edits to Building and Unit
 * revalidate the building number and re-raise SelectedAddress. HasAddressChanged compares the
 * edited fields with the selected address, and ConfirmAddress writes them back into it, so
 * ConfirmAddress needs SelectedAddress to be set first.
 */
using System.ComponentModel;
using System.Reactive;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.ViewModels.ComponentViewModels;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Collections;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;

namespace SolbeLio.ProfileModule.ViewModels.ComponentViewModels;

public sealed class AddNewAddressComponentViewModel : NotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Milliseconds between marking a suggestion as selected and making it SelectedAddress.
    /// </summary>
    private const int DelayAfterAddressSelection = 200;
    
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
    private readonly BusinessLogic.Interfaces.Delivery.IAddressProviderBusinessLogic _addressProviderBusinessLogic;
    /// <summary>
    /// Holds the three subscriptions made in SubscribeObservables so that Dispose can release them
    /// together.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    
    private bool _isDisposed;
    private string _addressName;
    private string _searchText;
    private string _unit;
    private string _building;
    private AddressDesignModel _selectedAddress;
    private ValidationState _buildingNumberValidationState;
    private string _deliveryInstructions;

    public NearbyAddressComponentViewModel NearbyAddressComponentViewModel { get; }

    public ConcurrentObservableList<AddressDesignModel> AddressSuggestions { get; }

    /// <summary>
    /// Requires a name and a building; Unit and DeliveryInstructions may be empty.
    /// </summary>
    public bool CanSubmit => !AddressName.IsNullOrEmpty() && !Building.IsNullOrEmpty();

    public string AddressName
    {
        get => _addressName;
        set => SetProperty(ref _addressName, value, () => OnPropertyChanged(nameof(CanSubmit)));
    }

    public string SearchText
    {
        get => _searchText;
        set => SetProperty(ref _searchText, value);
    }

    public string Unit
    {
        get => _unit;
        set => SetProperty(ref _unit, value, () => OnPropertyChanged(nameof(CanSubmit)));
    }

    public string Building
    {
        get => _building;
        set => SetProperty(ref _building, value, () => OnPropertyChanged(nameof(CanSubmit)));
    }

    public AddressDesignModel SelectedAddress
    {
        get => _selectedAddress;
        set => SetProperty(ref _selectedAddress, value, OnSelectedAddressChanged);
    }

    public ValidationState BuildingNumberValidationState
    {
        get => _buildingNumberValidationState;
        private set => SetProperty(ref _buildingNumberValidationState, value);
    }

    public string DeliveryInstructions
    {
        get => _deliveryInstructions;
        set => SetProperty(ref _deliveryInstructions, value, () => OnPropertyChanged(nameof(CanSubmit)));
    }

    public ICommand SelectNearbyAddressCommand { get; }

    public ICommand SelectAddressFromSuggestionsCommand { get; }

    public AddNewAddressComponentViewModel(NearbyAddressComponentViewModel nearbyAddressComponentViewModel,
        ISolbeLioInstanceSettings solbeLioInstanceSettings,
        BusinessLogic.Interfaces.Delivery.IAddressProviderBusinessLogic addressProviderBusinessLogic)
    {
        NearbyAddressComponentViewModel = nearbyAddressComponentViewModel;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
        _addressProviderBusinessLogic = addressProviderBusinessLogic;
        _disposable = [];

        AddressSuggestions = [];

        SelectAddressFromSuggestionsCommand = new AsyncRelayCommand<AddressDesignModel>(OnSelectAddressFromSuggestionsCommandAsync);
        SelectNearbyAddressCommand = new RelayCommand<AddressDesignModel>(OnSelectNearbyAddressCommand);

        SubscribeObservables();
    }

    /// <summary>
    /// Unmarks every suggestion and drops the selection. The validation state is reset after
    /// SelectedAddress becomes null because the Building and Unit subscriptions ignore changes
    /// while nothing is selected. Without this reset, an earlier Success or Error would remain.
    /// </summary>
    public void ClearSelectedAddress()
    {
        foreach (AddressDesignModel solbeLioAddressModel in AddressSuggestions)
        {
            solbeLioAddressModel.IsSelected = false;
        }

        SelectedAddress = null;
        BuildingNumberValidationState = ValidationState.NotValidated;
    }

    /// <summary>
    /// Null and empty count as equal for Unit, Building and instructions, and an empty AddressName
    /// never counts as a change. Example: with no selection, Building "12" differs from the empty
    /// fallback, so the result is true; with all fields empty the result is false.
    /// </summary>
    public bool HasAddressChanged() => (!AddressName.IsNullOrEmpty() && AddressName != SelectedAddress?.Address?.AddressName) ||
                                       (Unit ?? string.Empty) != (SelectedAddress?.Address?.Unit ?? string.Empty) ||
                                       (Building ?? string.Empty) != (SelectedAddress?.Address?.Building ?? string.Empty) ||
                                       (DeliveryInstructions ?? string.Empty) != (SelectedAddress?.Address?.ExtraDropOffInstructions ?? string.Empty);

    /// <summary>
    /// Mutates the selected model's Address in place, and throws NullReferenceException if
    /// SelectedAddress or its Address is null.
    /// </summary>
    public void ConfirmAddress()
    {
        SelectedAddress.Address.AddressName = AddressName;
        SelectedAddress.Address.Building = Building;
        SelectedAddress.Address.Unit = Unit;
        SelectedAddress.Address.ExtraDropOffInstructions = DeliveryInstructions;
    }
    
    private void SubscribeObservables()
    {
        // Distinct search text is throttled, so an autocomplete query runs only after a 500 ms
        // pause in typing.
        this.GetPropertyChangedObservable(nameof(SearchText))
            .Select(_ => SearchText)
            .DistinctUntilChanged()
            .Throttle(TimeSpan.FromMilliseconds(500))
            .SubscribeTask(PerformAddressSearchWithAutocompleteAsync)
            .DisposeWith(_disposable);

        // Building and Unit edits are ignored while no address is selected, so clearing the
        // selection does not flag the emptied building.
        this.GetPropertyChangedObservable(nameof(Building))
            .Where(_ => SelectedAddress != null)
            .Subscribe(OnBuildingNumberChanged)
            .DisposeWith(_disposable);

        this.GetPropertyChangedObservable(nameof(Unit))
            .Where(_ => SelectedAddress != null)
            .Subscribe(OnUnitChanged)
            .DisposeWith(_disposable);
    }

    private async Task PerformAddressSearchWithAutocompleteAsync(string searchText, CancellationToken cancellationToken)
    {
        var addresses = await _addressProviderBusinessLogic.GetAutocompleteAddressesAsync(searchText, _solbeLioInstanceSettings.SupportedAddressProvider);

        // The token is checked only after the provider returns, so a cancelled search throws here
        // instead of overwriting the suggestion list.
        cancellationToken.ThrowIfCancellationRequested();

        AddressSuggestions.ReplaceWith(addresses.Select(address => new AddressDesignModel(address)));
    }

    private async Task OnSelectAddressFromSuggestionsCommandAsync(AddressDesignModel solbeLioAddressModel)
    {
        // The item is marked selected before the delay, so it shows as chosen before
        // SelectedAddress changes and the fields are refilled.
        solbeLioAddressModel.IsSelected = true;

        await AsyncStatics.DelayAsync(TimeSpan.FromMilliseconds(DelayAfterAddressSelection));

        SelectedAddress = solbeLioAddressModel;
    }

    private void OnSelectNearbyAddressCommand(AddressDesignModel nearbyAddress)
    {
        SelectedAddress = nearbyAddress;
    }

    /// <summary>
    /// Copies the selection into the editable fields, using empty strings when the selection or its
    /// address is null. When the building value changes here, the Building subscription fires with
    /// the new SelectedAddress already set and revalidates it.
    /// </summary>
    private void OnSelectedAddressChanged()
    {
        Building = SelectedAddress?.Address?.Building ?? string.Empty;
        Unit = SelectedAddress?.Address?.Unit ?? string.Empty;
        AddressName = SelectedAddress?.Address?.AddressName ?? string.Empty;
        DeliveryInstructions = SelectedAddress?.Address?.ExtraDropOffInstructions ?? string.Empty;
    }

    private void OnBuildingNumberChanged(EventPattern<PropertyChangedEventArgs> _)
    {
        // Whitespace-only counts as missing. SelectedAddress is re-raised even though its
        // reference is unchanged, so that bindings on it re-read it.
        BuildingNumberValidationState = string.IsNullOrWhiteSpace(Building) ? ValidationState.Error : ValidationState.Success;
        OnPropertyChanged(nameof(CanSubmit));
        OnPropertyChanged(nameof(SelectedAddress));
    }

    private void OnUnitChanged(EventPattern<PropertyChangedEventArgs> _)
    {
        OnPropertyChanged(nameof(SelectedAddress));
    }
    
    private void Dispose(bool disposing)
    {
        // This guard makes repeated Dispose calls harmless.
        if (_isDisposed)
            return;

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
