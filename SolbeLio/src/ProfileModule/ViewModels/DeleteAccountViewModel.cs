/*
 * Drives an account-deletion popup. DeleteAccountCommand asks the member service to delete the
 * account. On success it signs out, logs an analytics event and sets IsAccountDeleted for the
 * view. On failure it shows an error notification without awaiting it. While the request is
 * running, a private loading flag makes the close command do nothing.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.ProfileModule.ViewModels;

public class DeleteAccountViewModel : NorratecPopupViewModelBase
{
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly ISolbeLioAuthService _solbeLioAuthService;
    private readonly IMitarelAnalyticsService _mitarelAnalyticsService;
    private bool _isLoading;
    private bool _isAccountDeleted;

    public DeleteAccountViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ISolbeLioMemberService solbeLioMemberService,
        IAsyncHelper asyncHelper,
        INotificationToasterManager notificationToasterManager,
        ISolbeLioAuthService solbeLioAuthService,
        IMitarelAnalyticsService mitarelAnalyticsService) : base(navigationService, popupService)
    {
        _solbeLioMemberService = solbeLioMemberService;
        _asyncHelper = asyncHelper;
        _notificationToasterManager = notificationToasterManager;
        _solbeLioAuthService = solbeLioAuthService;
        _mitarelAnalyticsService = mitarelAnalyticsService;
        DeleteAccountCommand = new AsyncRelayCommand(OnDeleteAccountCommandAsync);
    }

    /// <summary>
    /// Gets or sets the is account deleted.
    /// </summary>
    public bool IsAccountDeleted
    {
        get => _isAccountDeleted;
        private set => SetProperty(ref _isAccountDeleted, value);
    }

    public ICommand DeleteAccountCommand { get; }

    /// <summary>
    /// Ignores close requests while the deletion is in flight, so the popup cannot be dismissed
    /// before the outcome is known.
    /// </summary>
    protected override void OnClosePopupCommand()
    {
        if (_isLoading)
        {
            return;
        }

        base.OnClosePopupCommand();
    }

    private async Task OnDeleteAccountCommandAsync()
    {
        // Set before the first await so that close requests arriving during the service call are
        // blocked.
        _isLoading = true;

        var result = await _solbeLioMemberService.DeleteAccountAsync(_cancellationToken);
        if (result)
        {
            // Sign-out and analytics run only after a successful deletion. The loading flag is
            // cleared afterwards, so closing stays blocked until sign-out finishes.
            await _solbeLioAuthService.SignOutAsync();
            _mitarelAnalyticsService.LogEvent(new DeleteAccountMitarelAnalyticsEvent());
            
            IsAccountDeleted = true;
            _isLoading = false;
            return;
        }

        _isLoading = false;

        // Fire-and-forget lets the command complete without waiting for the toaster. The flag is
        // already cleared, so the popup can be closed immediately.
        _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.DeleteAccountErrorToasterText));
    }
}
