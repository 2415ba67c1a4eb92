/*
 * Carries the reward shown in the popup that opens every redemption.
 */
using BusinessLogic.Core.Models.Rewards;

namespace SolbeLio.RewardsModule.NavigationModels;

public readonly struct RewardNavigationModel
{
    public NorratecRewardBase Reward { get; }

    public RewardNavigationModel(NorratecRewardBase reward)
    {
        Reward = reward;
    }
}
