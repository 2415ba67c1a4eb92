/*
 * Backs the popup shown after registration, holding the email it receives through InitializeAsync.
 * Resend asks the member service to send the confirmation email again and shows a success or error
 * toast based on its boolean result. Change email opens the UpdateEmailAddressViewModel popup.
 * Contact support opens the URL passed as the command parameter in an external browser. Resend can
 * run only after InitializeAsync has set a non-empty Email.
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
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.ProfileModule.NavigationModels;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.ProfileModule.ViewModels;

public sealed class RegistrationSuccessfulViewModel : NorratecPopupViewModelBase, IInitializeWith<RegistrationSuccessfulNavigationModel>
{
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly IAsyncHelper _asyncHelper;
    private readonly IExternalBrowserService _externalBrowserService;

    private string _email;

    public string Email
    {
        get => _email;
        // Casting back to AsyncRelayCommand reaches NotifyCanExecuteChanged, which ICommand lacks,
        // so the resend button re-checks its Email condition on every change.
        private set => SetProperty(ref _email, value, () => (ResendEmailCommand as AsyncRelayCommand)?.NotifyCanExecuteChanged());
    }

    public ICommand ResendEmailCommand { get; }

    public ICommand ChangeEmailCommand { get; }

    public ICommand ContactSupportCommand { get; }

    public RegistrationSuccessfulViewModel(IAppNavigationService navigationService,
        IPopupService popupService,
        ISolbeLioMemberService solbeLioMemberService,
        INotificationToasterManager notificationToasterManager,
        IAsyncHelper asyncHelper,
        IExternalBrowserService externalBrowserService)
        : base(navigationService, popupService)
    {
        _solbeLioMemberService = solbeLioMemberService;
        _notificationToasterManager = notificationToasterManager;
        _asyncHelper = asyncHelper;
        _externalBrowserService = externalBrowserService;

        // Resend is enabled only when an address is known; Email tells the button when it is set.
        ResendEmailCommand = new AsyncRelayCommand(OnResendEmailCommandAsync, () => !string.IsNullOrEmpty(Email));
        ChangeEmailCommand = new AsyncRelayCommand(OnChangeEmailCommandAsync);
        // The URL comes from the command parameter that the view supplies.
        ContactSupportCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
    }

    public async Task InitializeAsync(RegistrationSuccessfulNavigationModel registrationSuccessfulNavigationModel)
    {
        // The assignment is synchronous; the awaited completed task only fills the async
        // signature.
        Email = registrationSuccessfulNavigationModel.Email;

        await Task.CompletedTask;
    }

    private async Task OnResendEmailCommandAsync()
    {
        // The service's boolean picks the toast. Each toast is started fire-and-forget, so the
        // command finishes without waiting for it.
        if (await _solbeLioMemberService.ResendMemberEmailConfirmationAsync(Email, _cancellationToken))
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

    private async Task OnChangeEmailCommandAsync()
    {
        // Awaits the update-email popup, so this command keeps running until that popup's task
        // completes.
        await _popupService.ShowPopupAsync<UpdateEmailAddressViewModel>();
    }
    
    private async Task OnOpenExternalLinkCommandAsync(string url)
    {
        await _externalBrowserService.OpenAsync(url);
    }
}
