using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Extensions.Subjects;

namespace SolbeLio.RewardsModule.Subjects
{
    /// <summary>
    /// Holds the reward chosen for redemption; starts with null until one is picked.
    /// </summary>
    public sealed class RewardToRedeemSubject : NorratecBehaviorSubject<NorratecRewardBase>
    {
        public RewardToRedeemSubject() : base(null)
        {
        }
    }
}
