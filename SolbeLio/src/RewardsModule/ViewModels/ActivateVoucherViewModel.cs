/*
 * Lets the user enter a voucher code, activates it through the member service, then finds the
 * reward it granted by comparing active reward IDs from before and after. InitializeAsync records
 * the IDs of the rewards that are active when the popup opens. It must finish before activation:
 * with no snapshot, every active reward looks new and the first one is reported. On success the
 * popup closes and the success toast runs as a fire-and-forget task, so closing does not wait on
 * the second rewards fetch. A failed activation and a missing new reward both show the generic
 * error toast.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using MITAREL.Agnostics.Extensions;
using MITAREL.Core.Abstractions.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.RewardsModule.Interfaces;
using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;

namespace SolbeLio.RewardsModule.ViewModels;

public class ActivateVoucherViewModel : NorratecPopupViewModelBase, IInitialize
{
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly IAsyncHelper _asyncHelper;
    private readonly ISolbeLioRewardsService _solbeLioRewardsService;
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    /// <summary>
    /// Snapshot of reward IDs taken in InitializeAsync; GetNewRewardAsync treats any reward not in
    /// it as the one the voucher granted.
    /// </summary>
    private readonly List<string> _rewardIds;

    private string _voucherCode;
    private bool _isLoading;

    public string VoucherCode
    {
        get => _voucherCode;
        // Raising IsActivateVoucherEnabled here keeps bindings on that property in step with the
        // typed code.
        set => SetProperty(ref _voucherCode, value, () => OnPropertyChanged(nameof(IsActivateVoucherEnabled)));
    }

    public bool IsLoading { get => _isLoading; private set => SetProperty(ref _isLoading, value); }
    public bool IsActivateVoucherEnabled => !string.IsNullOrWhiteSpace(VoucherCode);
    public ICommand ActivateVoucherCommand { get; }

    public ActivateVoucherViewModel(IAppNavigationService navigationService,
                                    IPopupService popupService,
                                    INotificationToasterManager notificationToasterManager,
                                    IAsyncHelper asyncHelper,
                                    ISolbeLioRewardsService solbeLioRewardsService,
                                    ISolbeLioMemberService solbeLioMemberService) : base(navigationService, popupService)
    {
        _notificationToasterManager = notificationToasterManager;
        _asyncHelper = asyncHelper;
        _solbeLioRewardsService = solbeLioRewardsService;
        _solbeLioMemberService = solbeLioMemberService;
        _rewardIds = new List<string>();
        
        // The command can run only while the code is non-blank, which matches
        // IsActivateVoucherEnabled.
        ActivateVoucherCommand = new AsyncRelayCommand(OnActivateVoucherCommandAsync, () => IsActivateVoucherEnabled);
    }

    public async Task InitializeAsync()
    {
        var rewards = await _solbeLioRewardsService.GetActiveRewardsAsync(CancellationToken.None, true);

        // A second call would add duplicate IDs, which does not change the Contains test used
        // later.
        _rewardIds.AddRange(rewards.Select(reward => reward.Id));
    }

    private async Task OnActivateVoucherCommandAsync()
    {
        IsLoading = true;
        var isSuccess = await _solbeLioMemberService.ActivateOnTimeVoucherAsync(VoucherCode, _cancellationToken);
        IsLoading = false;
        if (isSuccess is false)
        {
            await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText);
            return;
        }

        // The popup closes before the success toast is built, so the user does not wait for the
        // second rewards fetch.
        ClosePopup.Invoke();

        _asyncHelper.FireTaskAndForget(ShowSuccessNotificationAsync);
    }

    private async Task ShowSuccessNotificationAsync()
    {
        var newReward = await GetNewRewardAsync();

        if (newReward is null)
        {
            await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText);
            return;
        }
        
        await _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, string.Format(TextResources.ActivateVoucherPopupSuccessMessageText, newReward.Name), type: NotificationToasterType.Shell);
    }

    private async Task<NorratecRewardBase?> GetNewRewardAsync()
    {
        // If the snapshot held {A, B} and the active list now holds {A, B, C}, C is returned. If
        // nothing new appears, the result is null and the caller shows the error toast.
        return (await _solbeLioRewardsService.GetActiveRewardsAsync(CancellationToken.None, true)).FirstOrDefault(reward => !_rewardIds.Contains(reward.Id));
    }
}
