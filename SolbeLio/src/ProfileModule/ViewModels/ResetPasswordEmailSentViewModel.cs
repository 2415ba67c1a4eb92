/*
 * Backs the popup shown after a password-reset email is sent, displaying the address it receives
 * through InitializeAsync. Resend asks the member service to send the forgot-password email again
 * and shows a success or error toast based on its boolean result. Contact support opens the URL
 * passed as the command parameter in an external browser.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using SolbeLio.ProfileModule.NavigationModels;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.ProfileModule.ViewModels;

public class ResetPasswordEmailSentViewModel : NorratecPopupViewModelBase, IInitializeWith<EmailSentNavigationModel>
{
    private readonly IExternalBrowserService _externalBrowserService;
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly INotificationToasterManager _notificationToasterManager;

    private string _emailAddress;

    public string EmailAddress
    {
        get => _emailAddress;
        private set => SetProperty(ref _emailAddress, value);
    }

    public ICommand ResendEmailCommand { get; }

    public ICommand ContactSupportCommand { get; }

    public ResetPasswordEmailSentViewModel(IAppNavigationService navigationService,
        IPopupService popupService,
        IExternalBrowserService externalBrowserService,
        ISolbeLioMemberService solbeLioMemberService,
        IAsyncHelper asyncHelper,
        INotificationToasterManager notificationToasterManager)
        : base(navigationService, popupService)
    {
        _externalBrowserService = externalBrowserService;
        _solbeLioMemberService = solbeLioMemberService;
        _asyncHelper = asyncHelper;
        _notificationToasterManager = notificationToasterManager;

        // Resend can execute only when EmailAddress is non-empty, and EmailAddress is set only in
        // InitializeAsync.
        ResendEmailCommand = new AsyncRelayCommand(OnResendEmailCommandAsync, () => !string.IsNullOrEmpty(EmailAddress));
        ContactSupportCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
    }

    public async Task InitializeAsync(EmailSentNavigationModel navigationData)
    {
        // The assignment is synchronous; the awaited completed task only fills the async
        // signature.
        EmailAddress = navigationData.Email;

        await Task.CompletedTask;
    }
    
    private async Task OnResendEmailCommandAsync()
    {
        // The boolean result selects a success toast or a generic error toast. Each toast is
        // started fire-and-forget, so the command returns without waiting for it.
        if (await _solbeLioMemberService.ResendForgotPasswordAsync(EmailAddress, _cancellationToken))
        {
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Success,
                TextResources.HomePageEmailResentText,
                type: NotificationToasterType.Popup));
            return;
        }

        _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error,
            TextResources.GenericErrorText,
            type: NotificationToasterType.Popup));
    }

    private async Task OnOpenExternalLinkCommandAsync(string url)
    {
        // The command parameter is passed straight to the external browser service.
        await _externalBrowserService.OpenAsync(url);
    }
}
