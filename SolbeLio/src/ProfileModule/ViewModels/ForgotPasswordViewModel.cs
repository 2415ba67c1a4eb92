/*
 * Lets a popup user request a password reset by email. Typing into Email drives a reactive
 * pipeline that sets EmailAddressValidationStatus, and that status decides whether
 * ResetPasswordCommand may run. Running the command sends the entered address to the member
 * service, then either shows an error toast or closes this popup and opens the email-sent popup
 * with the same address. The email subscription stays active until Dispose is called.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using CommunityToolkit.Mvvm.Input;

using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;

using MITAREL.Core;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;

using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.ProfileModule.NavigationModels;

namespace SolbeLio.ProfileModule.ViewModels;

public sealed class ForgotPasswordViewModel : NorratecPopupViewModelBase, IDisposable
{
    #region Private vars
    
    /// <summary>
    /// Held only so that Dispose can stop the email validation pipeline built in the constructor.
    /// </summary>
    private readonly IDisposable _emailChangedSubscription;

    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly INotificationToasterManager _notificationToasterManager;

    private bool _isDisposed;
    
    #endregion

    #region Private props

    private string _email;
    private ValidationState _emailAddressValidationStatus;
    private bool _isLoading;
    
    #endregion

    #region Public props

    public bool CanResetPassword => EmailAddressValidationStatus == ValidationState.Success;
    
    public string Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    public ValidationState EmailAddressValidationStatus
    {
        get => _emailAddressValidationStatus;
        // CanResetPassword is derived from this value, so a change here also raises a change
        // notification for it.
        private set => SetProperty(ref _emailAddressValidationStatus, value, onChanged: () => OnPropertyChanged(nameof(CanResetPassword)));
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public ICommand ResetPasswordCommand { get; }

    #endregion

    public ForgotPasswordViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        IAsyncHelper asyncHelper,
        INotificationToasterManager notificationToasterManager,
        ISolbeLioMemberService solbeLioMemberService
    ) : base(navigationService, popupService)
    {
        _solbeLioMemberService = solbeLioMemberService;
        _asyncHelper = asyncHelper;
        _notificationToasterManager = notificationToasterManager;
        
        // The command may run only while the latest validation result is Success.
        ResetPasswordCommand = new AsyncRelayCommand(OnResetPasswordCommandAsync, () => CanResetPassword);

        // Each distinct new Email resets the status to NotValidated at once. Only after 500 ms
        // with no further changes is a non-empty value checked, passing through Validating to
        // Success or Error. Typing "a@b" and then clearing the field leaves the status at
        // NotValidated, because the empty value is filtered out before validation.
        _emailChangedSubscription = this.GetPropertyChangedObservable(nameof(Email))
                                        .Select(_ => Email)
                                        .DistinctUntilChanged()
                                        .Do(_ => EmailAddressValidationStatus = ValidationState.NotValidated)
                                        .Throttle(TimeSpan.FromMilliseconds(500))
                                        .Where(email => !string.IsNullOrEmpty(email))
                                        .Do(_ => EmailAddressValidationStatus = ValidationState.Validating)
                                        .Subscribe(email => EmailAddressValidationStatus = RegexMasks.EmailValidationRegex.IsMatch(email)
                                                                                               ? ValidationState.Success
                                                                                               : ValidationState.Error);
    }

    private async Task OnResetPasswordCommandAsync()
    {
        // IsLoading covers only the service call and is set back to false before either outcome is
        // handled.
        IsLoading = true;
        var successfulReset = await _solbeLioMemberService.ResendForgotPasswordAsync(Email, _cancellationToken);
        IsLoading = false;

        if (!successfulReset)
        {
            // The error toast is started without being awaited, so the command does not wait for
            // it.
            _asyncHelper.FireTaskAndForget(() =>
                _notificationToasterManager.ShowNotificationAsync(
                    ToasterState.Error,
                    TextResources.GenericErrorText,
                    type: NotificationToasterType.Popup
                )
            );
        }
        else
        {
            // This popup is closed first, and the email-sent popup then receives the address
            // entered here.
            OnClosePopupCommand();
            await _popupService.ShowPopupAsync<ResetPasswordEmailSentViewModel, EmailSentNavigationModel>(new EmailSentNavigationModel(Email));
        }
    }
    
    #region IDisposable

    private void Dispose(bool disposing)
    {
        // Repeated Dispose calls return here, so the subscription is disposed at most once.
        if (_isDisposed)
        {
            return;
        }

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
    
    #endregion
}
