/*
 * Shows a popup where the user enters a new PIN twice and stores it through the account charge
 * service. Pin is checked by a throttled Rx pipeline set up in the constructor. ConfirmPin is
 * checked synchronously on each change of either field. Both states feed CanSetPin, the set
 * command's condition, and the subscription lives in a CompositeDisposable released by Dispose.
 * After the wait, a failed TrySetPin shows an error toast and keeps the popup open, while a
 * success shows a success toast and closes it.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using MITAREL.Core.Extensions;
using static SolbeLio.CoreModule.Resources.TextResources;

#nullable enable

namespace SolbeLio.OrderingModule.ViewModels;

public class AccountChargeSetPinViewModel : NorratecPopupViewModelBase, IDisposable
{
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly ISolbeLioAccountChargeService _solbeLioAccountChargeService;
    private readonly CompositeDisposable _disposable;
    private bool _disposed;

    private string? _pin;
    private ValidationState _pinValidationState;
    private string? _confirmPin;
    private ValidationState _confirmPinValidationState;
    private bool _isLoading;

    /// <summary>
    /// Both fields must reach Success. Pin's state lags its text by the 500 ms throttle, so a
    /// matching pair only satisfies this after the user pauses typing.
    /// </summary>
    public bool CanSetPin => PinValidationState == ValidationState.Success && ConfirmPinValidationState == ValidationState.Success;
    public string? Pin
    {
        get => _pin;
        // Editing Pin re-runs ValidateConfirmPin, so a confirm value that matched before turns to
        // Error.
        set => SetProperty(ref _pin, value, ValidateConfirmPin);
    }
    public ValidationState PinValidationState
    {
        get => _pinValidationState;
        private set => SetProperty(ref _pinValidationState, value, () => OnPropertyChanged(nameof(CanSetPin)));
    }
    public string? ConfirmPin
    {
        get => _confirmPin;
        set => SetProperty(ref _confirmPin, value, ValidateConfirmPin);
    }
    public ValidationState ConfirmPinValidationState
    {
        get => _confirmPinValidationState;
        private set => SetProperty(ref _confirmPinValidationState, value, () => OnPropertyChanged(nameof(CanSetPin)));
    }
    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public ICommand SetPinCommand { get; }

    public AccountChargeSetPinViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        INotificationToasterManager notificationToasterManager,
        ISolbeLioAccountChargeService solbeLioAccountChargeService)
        : base(navigationService, popupService)
    {
        _notificationToasterManager = notificationToasterManager;
        _solbeLioAccountChargeService = solbeLioAccountChargeService;
        _disposable = new CompositeDisposable();

        SetPinCommand = new AsyncRelayCommand(OnSetPinCommandAsync, () => CanSetPin);

        SubscribeToObservables();
    }

    protected override void OnClosePopupCommand()
    {
        if (IsLoading)
        {
            return;
        }

        base.OnClosePopupCommand();
    }

    private void SubscribeToObservables()
    {
        // Each Pin change marks it NotValidated at once, then validates the latest non-empty value
        // after 500 ms of quiet. DistinctUntilChanged skips notifications where the text is
        // unchanged, and clearing the field leaves the state NotValidated.
        this
            .GetPropertyChangedObservable(nameof(Pin))
            .Select(_ => Pin)
            .DistinctUntilChanged()
            .Do(_ => PinValidationState = ValidationState.NotValidated)
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Where(pin => !string.IsNullOrEmpty(pin))
            .Subscribe(ValidatePin)
            .DisposeWith(_disposable);
    }

    private void ValidatePin(string? pin)
    {
        // The Where filter excludes null and empty, so Length is read on a real string. Only a
        // lower bound is checked: "12" gives Error, while "1234" and "123456" both give Success.
        if (pin!.Length < 4)
        {
            PinValidationState = ValidationState.Error;
            return;
        }

        PinValidationState = ValidationState.Success;
    }

    private void ValidateConfirmPin()
    {
        // Under four characters the confirm stays NotValidated rather than Error, so a half-typed
        // confirm shows no error.
        if (string.IsNullOrEmpty(ConfirmPin) || ConfirmPin.Length < 4)
        {
            ConfirmPinValidationState = ValidationState.NotValidated;
            return;
        }

        // Confirm is rechecked whenever ConfirmPin or Pin changes.
        ConfirmPinValidationState = ConfirmPin == Pin ? ValidationState.Success : ValidationState.Error;
    }

    private async Task OnSetPinCommandAsync()
    {
        IsLoading = true;
        await Task.Delay(2_000);
        IsLoading = false;

        // On failure only an error toast is shown and the popup stays open, so the user can retry.
        if (!_solbeLioAccountChargeService.TrySetPin(Pin!))
        {
            await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, GenericErrorText);
            return;
        }

        await _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, AccountChargeSetPinSuccessToasterText);
        ClosePopup();
    }

    /// <summary>
    /// The _disposed flag turns repeated calls into no-ops, and only the disposing path releases
    /// the Pin subscription.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_disposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
        }

        _disposed = true;
    }

    public void Dispose()
        => Dispose(disposing: true);
}
