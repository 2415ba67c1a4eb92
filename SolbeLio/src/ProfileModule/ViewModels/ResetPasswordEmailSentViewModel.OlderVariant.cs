/*
 * Backs the popup shown after a password-reset email has been sent. InitializeAsync takes the
 * address from the navigation model, and a non-empty address enables the resend command. Resending
 * asks the member service to repeat the forgot-password request for that address, then shows a
 * success or error toast without waiting for it. A second command opens a support link in the
 * external browser.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.BaseObjects;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using SolbeLio.ProfileModule.NavigationModels;

namespace SolbeLio.ProfileModule.ViewModels;

public partial class ResetPasswordEmailSentViewModel : SolbeLioPopupViewModelBase, IInitializeWith<EmailSentNavigationModel>
{
    #region Properties

    public string EmailAddress
    {
        get => _emailAddress;
        private set => SetProperty(ref _emailAddress, value);
    }

    #endregion 

    #region Construction

    public ResetPasswordEmailSentViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        IExternalBrowserService externalBrowserService,
        ISolbeLioMemberService solbeLioMemberService,
        AsyncHelper asyncHelper,
        INotificationToasterManager notificationToasterManager) : base(navigationService, popupService)
    {
        _externalBrowserService = externalBrowserService;
        _solbeLioMemberService = solbeLioMemberService;
        _asyncHelper = asyncHelper;
        _notificationToasterManager = notificationToasterManager;

        // Resend is allowed only while EmailAddress is neither null nor empty, which is not yet
        // true before InitializeAsync sets it.
        ResendEmailCommand = new AsyncRelayCommand(OnResendEmailCommandAsync, () => !string.IsNullOrEmpty(EmailAddress));
        ContactSupportCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
    }

    #endregion

    #region Overrides 

    public async Task InitializeAsync(EmailSentNavigationModel navigationData)
    {
        EmailAddress = navigationData.Email;
        // Nothing is awaited here in practice, because the completed task exists only to fit the
        // async signature.
        await Task.CompletedTask;
    }

    #endregion

    #region Commands  

    private async Task OnResendEmailCommandAsync()
    {
        // The boolean from the service selects which toast is shown, and a false result leads to
        // the generic error message.
        var isSent = await _solbeLioMemberService.ResendForgotPasswordAsync(EmailAddress, _cancellationToken);
        if (isSent)
        {
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, TextResources.HomePageEmailResentText, NotificationToasterType.Popup), AsyncMode.ConfigureAwaitFalse);
            return;
        }

        // Like the success toast, this runs fire-and-forget with the helper's ConfigureAwaitFalse
        // mode, so the command does not wait for it.
        _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText, NotificationToasterType.Popup), AsyncMode.ConfigureAwaitFalse);
    }

    private async Task OnOpenExternalLinkCommandAsync(string url)
    {
        // The URL comes directly from the command parameter bound in the view.
        await _externalBrowserService.OpenAsync(url);
    }

    #endregion
}
