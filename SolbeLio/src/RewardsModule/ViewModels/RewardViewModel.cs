/*
 * Shows one reward in a popup and, when the user chooses to redeem it, closes with a result whose
 * flag is true; the reward comes from the navigation model and is only displayed here.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using System.Threading.Tasks;
using System.Windows.Input;
using SolbeLio.RewardsModule.NavigationModels;
using BusinessLogic.Core.Models.Rewards;


namespace SolbeLio.RewardsModule.ViewModels;

public sealed class RewardViewModel : NorratecPopupViewModelBase<RewardPopupResultModel>, IInitializeWith<RewardNavigationModel>
{
    private NorratecRewardBase _reward;

    public NorratecRewardBase Reward
    {
        get => _reward;
        private set => SetProperty(ref _reward, value);
    }

    public ICommand RedeemCommand { get; }

    public RewardViewModel(IAppNavigationService navigationService, IPopupService popupService) 
        : base(navigationService, popupService)
    {
        RedeemCommand = new RelayCommand(OnRedeemCommand);
    }

    /// <summary>
    /// Completes synchronously; the awaited completed task only satisfies the async signature.
    /// </summary>
    public async Task InitializeAsync(RewardNavigationModel navigationModel)
    {
        Reward = navigationModel.Reward;
        await Task.CompletedTask;
    }

    void OnRedeemCommand()
    {
        ClosePopup(new RewardPopupResultModel(true));
    }
}
