/*
 * Shows a popup that asks for a four-character PIN, compares it with the PIN held by the account
 * charge service and closes with a result model. Each edit of Pin resets its validation state and
 * raises a change for CanSetPin, the condition of the validate command. While the check's wait
 * runs, IsLoading is true and close requests are ignored. The forgot-PIN path opens a second popup
 * and closes this one with a false result only if that popup reports the reminder was sent.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.OrderingModule.NavigationModels;

#nullable enable

namespace SolbeLio.OrderingModule.ViewModels;

public class AccountChargePinViewModel : NorratecPopupViewModelBase<AccountChargePinResultModel>
{
    private readonly ISolbeLioAccountChargeService _solbeLioAccountChargeService;
    private string? _pin;
    private ValidationState _pinValidationState;
    private bool _isLoading;

    /// <summary>
    /// True only for exactly four characters: "123" and "12345" both give false. The null check
    /// comes first, so Length is never read on null.
    /// </summary>
    public bool CanSetPin => !string.IsNullOrEmpty(Pin) && Pin.Length == 4;
    public string? Pin
    {
        get => _pin;
        // The callback clears any earlier Error or Success as the user edits. It also raises
        // CanSetPin, because that value is derived from Pin.
        set => SetProperty(ref _pin, value, () =>
        {
            PinValidationState = ValidationState.NotValidated;
            OnPropertyChanged(nameof(CanSetPin));
        });
    }
    public ValidationState PinValidationState
    {
        get => _pinValidationState;
        private set => SetProperty(ref _pinValidationState, value);
    }
    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public ICommand ValidatePinCommand { get; }
    public ICommand ForgotPinCommand { get; }

    public AccountChargePinViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ISolbeLioAccountChargeService solbeLioAccountChargeService)
        : base(navigationService, popupService)
    {
        _solbeLioAccountChargeService = solbeLioAccountChargeService;
        ValidatePinCommand = new AsyncRelayCommand(OnValidatePinCommandAsync, () => CanSetPin);
        ForgotPinCommand = new AsyncRelayCommand(OnForgotPinCommandAsync);
    }

    /// <summary>
    /// Close requests are dropped while the validation wait runs, so the popup can't be dismissed
    /// mid-check.
    /// </summary>
    protected override void OnClosePopupCommand()
    {
        if (IsLoading)
        {
            return;
        }

        base.OnClosePopupCommand();
    }

    private async Task OnValidatePinCommandAsync()
    {
        IsLoading = true;
        await Task.Delay(1_500);
        IsLoading = false;

        // On a match the popup closes with true. On a mismatch it stays open showing Error, which
        // the next edit of Pin resets to NotValidated.
        if (Pin == _solbeLioAccountChargeService.Pin)
        {
            PinValidationState = ValidationState.Success;
            ClosePopup(new AccountChargePinResultModel(true));
            return;
        }

        PinValidationState = ValidationState.Error;
    }

    private async Task OnForgotPinCommandAsync()
    {
        AccountChargeForgotPinResultModel forgotPinResult = await _popupService.ShowPopupAsync<AccountChargeForgotPinViewModel, AccountChargeForgotPinResultModel>();
        // If the forgot-PIN popup reports nothing was sent, this popup stays open for another
        // attempt.
        if (forgotPinResult.ForgotPinSent)
        {
            ClosePopup(new AccountChargePinResultModel(false));
        }
    }
}
