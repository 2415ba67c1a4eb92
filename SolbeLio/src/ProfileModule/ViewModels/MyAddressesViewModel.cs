/*
 * Manages a popup that lists the member's saved delivery addresses and lets the user add, edit or
 * delete them through an embedded address-entry component. The saved list is rebuilt from the
 * member service's address stream, while the commands call the service and switch State between
 * the list view and the search view. IsInEditMode and the component's SelectedAddress together
 * decide whether confirming edits or adds, and how far GoBack unwinds. The component is owned here
 * and is disposed along with the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.ViewModels.ComponentViewModels;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;

namespace SolbeLio.ProfileModule.ViewModels;

public sealed class MyAddressesViewModel : NorratecPopupViewModelBase, IDisposable
{
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly CompositeDisposable _disposable;
    private bool _isDisposed;
    private bool _isLoading;
    private bool _isInEditMode;
    private MyAddressesPopupState _state;

    public ConcurrentObservableList<AddressDesignModel> SavedAddresses { get; }

    /// <summary>
    /// When adding, the component's own validity is enough. When editing, the address must also
    /// differ from the one being edited, so an unchanged edit cannot be submitted.
    /// </summary>
    public bool CanSubmit => AddNewAddressComponentViewModel.CanSubmit &&
           (!IsInEditMode || AddNewAddressComponentViewModel.HasAddressChanged());

    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public bool IsInEditMode
    {
        get => _isInEditMode;
        set => SetProperty(ref _isInEditMode, value);
    }

    public MyAddressesPopupState State
    {
        get => _state;
        // Returning to the list clears the component's search text, so the next add or edit starts
        // with an empty search.
        private set => SetProperty(ref _state, value, () =>
        {
            if (value == MyAddressesPopupState.AddressesList)
                AddNewAddressComponentViewModel.SearchText = string.Empty;
        });
    }

    public AddNewAddressComponentViewModel AddNewAddressComponentViewModel { get; }

    public ICommand ConfirmCommand { get; }
    public ICommand DeleteAddressCommand { get; }
    public ICommand EditAddressCommand { get; }
    public ICommand AddNewAddressCommand { get; }
    public ICommand GoBackCommand { get; }

    public MyAddressesViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ISolbeLioMemberService solbeLioMemberService,
        AddNewAddressComponentViewModel addNewAddressComponentViewModel) : base(navigationService, popupService)
    {
        _solbeLioMemberService = solbeLioMemberService;
        AddNewAddressComponentViewModel = addNewAddressComponentViewModel;
        _disposable = [];

        SavedAddresses = [];
        SavedAddresses.Config.PassIndexOfRemovedItem = true;
        // The injected component is disposed together with this view model's subscriptions.
        _disposable.Add(AddNewAddressComponentViewModel);

        ConfirmCommand = new AsyncRelayCommand(OnConfirmCommandAsync);
        DeleteAddressCommand = new AsyncRelayCommand<AddressDesignModel>(OnDeleteAddressCommandAsync);
        EditAddressCommand = new RelayCommand<AddressDesignModel>(OnEditAddressCommand);
        AddNewAddressCommand = new RelayCommand(OnAddNewAddressCommand);
        GoBackCommand = new RelayCommand(OnGoBackCommand);

        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        // Forwards the component's CanSubmit changes so that bindings to this CanSubmit
        // re-evaluate. The edit-mode half of CanSubmit is not covered by this, so
        // OnEditAddressCommand raises the notification itself.
        AddNewAddressComponentViewModel
            .GetPropertyChangedObservable(nameof(AddNewAddressComponentViewModel.CanSubmit))
            .Subscribe(_ => OnPropertyChanged(nameof(CanSubmit)))
            .DisposeWith(_disposable);

        // Each emission replaces the whole list with fresh design models, so it overrides any
        // local removal once the service reports again.
        _solbeLioMemberService.ObserveMemberDeliveryAddresses(_cancellationToken).Subscribe(memberDeliveryAddresses =>
        {
            SavedAddresses.ReplaceWith(memberDeliveryAddresses.Select(deliveryAddress => new AddressDesignModel(deliveryAddress)));
        }).DisposeWith(_disposable);
    }

    private async Task OnDeleteAddressCommandAsync(AddressDesignModel? addressModel)
    {
        // The row is removed locally before the service call is awaited, so it disappears from the
        // list immediately.
        SavedAddresses.Remove(addressModel);
        await _solbeLioMemberService.DeleteAddressAsync(addressModel.Address, _cancellationToken);
    }

    private void OnEditAddressCommand(AddressDesignModel? addressModel)
    {
        // Switching to AddressSearch, not to the list, leaves the search text intact. Changing
        // IsInEditMode does not notify CanSubmit, so the notification is raised explicitly
        // afterwards.
        State = MyAddressesPopupState.AddressSearch;
        AddNewAddressComponentViewModel.SelectedAddress = addressModel!;
        IsInEditMode = true;
        OnPropertyChanged(nameof(CanSubmit));
    }

    private void OnAddNewAddressCommand() => State = MyAddressesPopupState.AddressSearch;

    /// <summary>
    /// Back unwinds one level per press: it leaves edit mode for the list, otherwise clears a
    /// picked address but stays in search, otherwise goes from search to the list, and only from
    /// the plain list closes the popup.
    /// </summary>
    private void OnGoBackCommand()
    {
        if (IsInEditMode)
        {
            IsInEditMode = false;
            State = MyAddressesPopupState.AddressesList;
            ClearSelectedAddress();
        }
        else if (AddNewAddressComponentViewModel.SelectedAddress is not null)
        {
            ClearSelectedAddress();
        }
        else if (State is MyAddressesPopupState.AddressSearch)
        {
            State = MyAddressesPopupState.AddressesList;
        }
        else
        {
            ClosePopup();
        }
    }

    private void ClearSelectedAddress()
    {
        AddNewAddressComponentViewModel.ClearSelectedAddress();
    }

    private async Task OnConfirmCommandAsync()
    {
        IsLoading = true;
        // The address is confirmed on the component before SelectedAddress is read, so the value
        // sent reflects the confirmed selection.
        AddNewAddressComponentViewModel.ConfirmAddress();

        var address = AddNewAddressComponentViewModel.SelectedAddress!.Address;

        var isSucceed = IsInEditMode ? await _solbeLioMemberService.EditAddressAsync(address) :
            await _solbeLioMemberService.AddAddressAsync(address);

        // The error text is chosen from IsInEditMode here, so edit mode must be reset only after
        // this toast.
        if (isSucceed is false)
        {
            await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(new(ToasterState.Error,
                IsInEditMode ? TextResources.MyAddressesPopupEditFailedText : TextResources.MyAddressesPopupAddFailedText));
        }

        // Whatever the outcome, the popup returns to the list and the selection is cleared.
        IsInEditMode = false;
        State = MyAddressesPopupState.AddressesList;
        ClearSelectedAddress();
        IsLoading = false;
    }

    private void Dispose(bool disposing)
    {
        if (_isDisposed) return;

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
