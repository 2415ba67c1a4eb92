/*
 * Backs the popup shown after registration. InitializeAsync copies the address from the navigation
 * model into Email, and the resend command can run only while that address is non-empty. Resending
 * asks the member service to send the confirmation email again, then shows a success or error
 * toast. The other commands open the update-email popup or an external support link.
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
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.ProfileModule.NavigationModels;

namespace SolbeLio.ProfileModule.ViewModels;

public sealed partial class RegistrationSuccessfulViewModel : SolbeLioPopupViewModelBase, IInitializeWith<RegistrationSuccessfulNavigationModel>
{
    #region Properties

    public string Email
    {
        get => _email;
        private set => SetProperty(ref _email, value);
    }

    #endregion

    #region Construction

    public RegistrationSuccessfulViewModel(
		IAppNavigationService navigationService,
		IPopupService popupService,
		ISolbeLioMemberService solbeLioMemberService,
		INotificationToasterManager notificationToasterManager,
		AsyncHelper asyncHelper,
		IExternalBrowserService externalBrowserService)
		: base(navigationService, popupService)
	{
		_solbeLioMemberService = solbeLioMemberService;
		_notificationToasterManager = notificationToasterManager;
		_asyncHelper = asyncHelper;
		_externalBrowserService = externalBrowserService;

		// The predicate is checked whenever the command evaluates CanExecute, so resend stays
		// disabled while Email is null or empty, as it is before InitializeAsync has run.
		ResendEmailCommand = new AsyncRelayCommand(OnResendEmailCommandAsync, () => !string.IsNullOrEmpty(Email));
		ChangeEmailCommand = new AsyncRelayCommand(OnChangeEmailCommandAsync);
		// The command parameter is the URL itself and is handed unchanged to the external browser
		// service.
		ContactSupportCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
	}

	#endregion

	#region Overrides

	public async Task InitializeAsync(RegistrationSuccessfulNavigationModel registrationSuccessfulNavigationModel)
	{
		Email = registrationSuccessfulNavigationModel.Email;
		// Awaiting an already completed task only satisfies the async signature, so initialization
		// finishes synchronously.
		await Task.CompletedTask;
	}

	#endregion

	#region Command

	private async Task OnResendEmailCommandAsync()
    {
        // A false result makes the command show the error toast below, so either outcome gives the
        // user feedback.
        var isSent = await _solbeLioMemberService.ResendMemberEmailConfirmationAsync(Email, _cancellationToken);
        if (isSent)
        {
            // The toast is started through the helper without being awaited, so the command ends
            // as soon as it is scheduled; the early return keeps the error toast from also
            // appearing.
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, TextResources.HomePageEmailResentText, NotificationToasterType.Popup), AsyncMode.ConfigureAwaitFalse);
            return;
        }

		_asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText, NotificationToasterType.Popup), AsyncMode.ConfigureAwaitFalse);
    }

    private async Task OnChangeEmailCommandAsync()
    {
        // Opens the email-change popup on top of this one, without passing the current address to
        // it.
        await _popupService.ShowPopupAsync<UpdateEmailAddressViewModel>();
    }

    private async Task OnOpenExternalLinkCommandAsync(string url)
    {
        await _externalBrowserService.OpenAsync(url);
    }

    #endregion
}
