/*
 * Walks the user through changing the delivery address of the current order, using an embedded
 * address selector component to collect the new address. State starts at AddressEditor.
 * ConfirmAddressCommand moves it to CheckNewAddress, and CheckNewAddressCommand moves it to one of
 * two radius states. The flow ends in one of two ways: the chosen address is written into
 * CurrentOrder and the popup closes with NewAddressSet, or a fresh order with the same order type
 * is started and the popup closes with NewOrderStarted. The component and the subscription that
 * relays its IsCompleted changes share one CompositeDisposable, released by Dispose.
 */
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;
using MITAREL.Core.Extensions;

namespace SolbeLio.OrderingModule.ViewModels;

public sealed class DeliveryAddressSelectorViewModel : NorratecPopupViewModelBase<DeliveryAddressSelectorPopupResult>, IDisposable
{
    /// <summary>
    /// Owns the component view model and the IsCompleted subscription, so both are released
    /// together when Dispose runs.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly IOrderConfigHelper _orderConfigHelper;
    private bool _isDisposed;
    private DeliveryAddressSelectorPopupState _state;
    public SolbeLioCurrentOrder CurrentOrder { get; }
    public DeliveryAddressSelectorComponentViewModel DeliveryAddressSelectorComponentViewModel { get; }



    /// <summary>
    /// Read straight from the component, so it raises no change notification of its own;
    /// SubscribeObservables relays one each time IsCompleted changes.
    /// </summary>
    public bool CanConfirmAddress => DeliveryAddressSelectorComponentViewModel.IsCompleted;

    public DeliveryAddressSelectorPopupState State
    {
        get => _state;
        private set => SetProperty(ref _state, value);
    }

    public ICommand ConfirmAddressCommand { get; }
    public ICommand CheckNewAddressCommand { get; }
    public ICommand ContinueWithNewAddressCommand { get; }
    public ICommand StartNewOrderCommand { get; }


    public DeliveryAddressSelectorViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        DeliveryAddressSelectorComponentViewModel deliveryAddressSelectorComponentViewModel,
        SolbeLioCurrentOrder currentOrder,
        IOrderConfigHelper orderConfigHelper) 
        : base(navigationService, popupService)
    {
        _disposable = new CompositeDisposable();

        CurrentOrder = currentOrder;
        _orderConfigHelper = orderConfigHelper;

        DeliveryAddressSelectorComponentViewModel = deliveryAddressSelectorComponentViewModel;
        _disposable.Add(DeliveryAddressSelectorComponentViewModel);

        ConfirmAddressCommand = new RelayCommand(OnConfirmAddressCommand);
        CheckNewAddressCommand = new RelayCommand(OnCheckNewAddressCommand);
        ContinueWithNewAddressCommand = new RelayCommand(OnContinueWithNewAddressCommand);
        StartNewOrderCommand = new AsyncRelayCommand(OnStartNewOrderCommandAsync);

        State = DeliveryAddressSelectorPopupState.AddressEditor;
        SubscribeObservables();
    }

    private void SubscribeObservables()
    {
        // Without this relay, bindings to CanConfirmAddress would keep the value they first read;
        // DisposeWith ties the subscription's lifetime to _disposable.
        DeliveryAddressSelectorComponentViewModel
            .GetPropertyChangedObservable(nameof(DeliveryAddressSelectorComponentViewModel.IsCompleted))
            .Subscribe(_ => OnPropertyChanged(nameof(CanConfirmAddress)))
            .DisposeWith(_disposable);
    }

    private void OnConfirmAddressCommand()
    {
        State = DeliveryAddressSelectorPopupState.CheckNewAddress;
    }

    private void OnCheckNewAddressCommand()
    {
        // A null distance counts as out of radius, and the comparison is inclusive. With a radius
        // of 5, a distance of 3.2 or exactly 5.0 gives AddressWithinDeliveryRadius, while 5.1 or
        // null gives AddressOutOfDeliveryRadius.
        double? distance = CurrentOrder.Location.Position.GetDistanceToTarget(
            DeliveryAddressSelectorComponentViewModel.SelectedAddress.Address.Position, true);

        if (distance != null && distance <= CurrentOrder.Location.DeliveryRadiusInKilometers)
        {
            State = DeliveryAddressSelectorPopupState.AddressWithinDeliveryRadius;
        }
        else
        {
            State = DeliveryAddressSelectorPopupState.AddressOutOfDeliveryRadius;
        }
    }

    private void OnContinueWithNewAddressCommand()
    {
        // The order is updated before ClosePopup runs, so it already holds the new address when
        // the NewAddressSet result is delivered.
        var newDeliveryAddress = DeliveryAddressSelectorComponentViewModel.SelectedAddress.Address;
        CurrentOrder.UpdateDeliveryAddress(newDeliveryAddress);
        ClosePopup.Invoke(DeliveryAddressSelectorPopupResult.NewAddressSet);
    }

    private async Task OnStartNewOrderCommandAsync()
    {
        // Only the order type carries over to the new order; the location number is passed as
        // default. The popup closes only after StartOrderAsync completes, so if that call throws,
        // ClosePopup is not invoked.
        int orderTypeId = CurrentOrder.OrderType.Id;
        await _orderConfigHelper.StartOrderAsync(new OrderConfigModel(preselectedLocationNo: default, preselectedOrderTypeId: orderTypeId));
        ClosePopup.Invoke(DeliveryAddressSelectorPopupResult.NewOrderStarted);
    }

    private void Dispose(bool disposing)
    {
        // The _isDisposed flag makes repeated Dispose calls no-ops.
        if(_isDisposed)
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
