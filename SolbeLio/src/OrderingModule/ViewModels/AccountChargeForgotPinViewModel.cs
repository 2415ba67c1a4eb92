/*
 * Backs a popup that asks the member to type their email before a PIN reset. The typed address is
 * checked against an email regex and against the email held in the SolbeLioMemberSubject. Edits to
 * Email feed a reactive stream that resets the validation state at once and validates only after
 * typing pauses; the resulting state drives CanResetPin and the error text. The reset command sets
 * IsLoading around a two-second wait, then closes the popup with a result model built with true.
 * Dispose ends the stream's subscription.
 */
using System.Reactive.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.NavigationModels;
using MITAREL.Core.Extensions;

namespace SolbeLio.OrderingModule.ViewModels;

public class AccountChargeForgotPinViewModel : NorratecPopupViewModelBase<AccountChargeForgotPinResultModel>, IDisposable
{
    private readonly IDisposable _emailChangedSubscription;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private bool _isDisposed;

    private string _email;
    private ValidationState _emailAddressValidationStatus;
    private bool _isLoading;

    public bool CanResetPin => EmailAddressValidationStatus == ValidationState.Success;

    public string EmailAddressErrorText
    {
        get
        {
            // The message follows Email's shape: an empty or malformed address gets the general
            // validation text, while a well-formed one can only have failed by not matching the
            // member's email.
            if (string.IsNullOrEmpty(Email) || !RegexMasks.EmailValidationRegex.IsMatch(Email))
                return TextResources.AccountChargeForgotPinValidationErrorText;

            return TextResources.AccountChargeForgotPinEmailDoesNotMatchMemberEmail;
        }
    }

    public string Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    public ValidationState EmailAddressValidationStatus
    {
        get => _emailAddressValidationStatus;
        private set => SetProperty(ref _emailAddressValidationStatus, value, () => OnPropertyChanged(nameof(CanResetPin)));
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public ICommand ResetPinCommand { get; }

    public AccountChargeForgotPinViewModel(IAppNavigationService navigationService,
        IPopupService popupService,
        SolbeLioMemberSubject solbeLioMemberSubject)
        : base(navigationService, popupService)
    {
        _solbeLioMemberSubject = solbeLioMemberSubject;
        
        ResetPinCommand = new AsyncRelayCommand(OnResetPinCommandAsync, () => CanResetPin);
        
        // Each distinct Email value sets NotValidated immediately, and Throttle then waits for 500
        // ms without further edits. Typing "a", "ab", "abc" inside that window yields one
        // validation, for "abc". Empty values are dropped after the reset, so clearing the field
        // leaves the state NotValidated.
        _emailChangedSubscription = this.GetPropertyChangedObservable(nameof(Email))
            .Select(_ => Email)
            .DistinctUntilChanged()
            .Do(_ => EmailAddressValidationStatus = ValidationState.NotValidated)
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Where(email => !string.IsNullOrEmpty(email))
            .Subscribe(ValidateEmailAddress);
    }

    private async Task OnResetPinCommandAsync()
    {
        IsLoading = true;
        await Task.Delay(2000);
        IsLoading = false;

        ClosePopup(new AccountChargeForgotPinResultModel(true));
    }

    private void ValidateEmailAddress(string signUpEmailAddress)
    {
        EmailAddressValidationStatus = RegexMasks.EmailValidationRegex.IsMatch(signUpEmailAddress) && _solbeLioMemberSubject.Value.Email == Email
            ? ValidationState.Success
            : ValidationState.Error;

        // EmailAddressErrorText is computed from Email but is raised only here, so the view
        // re-reads it once the state it explains has been set.
        OnPropertyChanged(nameof(EmailAddressErrorText));
    }
    
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
            return;

        if (disposing)
        {
            _emailChangedSubscription.Dispose();
        }

        _isDisposed = true;
    }
    
    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
