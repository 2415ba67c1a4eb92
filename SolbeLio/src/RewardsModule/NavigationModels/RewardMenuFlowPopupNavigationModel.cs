/*
 * Carries a menu-flow reward and an item popup mode into the reward menu-flow popup. The rewards
 * service opens it in New mode after attaching the fetched menu flow.
 */
using BusinessLogic.Core.Models.Rewards;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.RewardsModule.NavigationModels;

public readonly struct RewardMenuFlowPopupNavigationModel
{
    public ItemPopupMode Mode { get; }
    public NorratecMenuFlowReward MenuFlowReward { get; }

    public RewardMenuFlowPopupNavigationModel(NorratecMenuFlowReward menuFlowReward, ItemPopupMode mode)
    {
        MenuFlowReward = menuFlowReward;
        Mode = mode;
    }
}
