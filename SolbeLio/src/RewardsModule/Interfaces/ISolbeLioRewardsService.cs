using BusinessLogic.Core.Models.Rewards;

namespace SolbeLio.RewardsModule.Interfaces;

/// <summary>
/// Service for rewards.
/// </summary>
public interface ISolbeLioRewardsService
{
    /// <summary>
    /// Gets all active rewards.
    /// </summary>
    Task<IReadOnlyCollection<NorratecRewardBase>> GetActiveRewardsAsync(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Observes all active rewards.
    /// </summary>
    IObservable<IReadOnlyCollection<NorratecRewardBase>> ObserveActiveRewards(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Redeem a reward.
    /// </summary>
    /// <param name="reward">Reward to redeem</param>
    Task RedeemRewardAsync(NorratecRewardBase reward, CancellationToken cancellationToken);
}
