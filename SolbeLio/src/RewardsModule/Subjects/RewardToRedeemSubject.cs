/*
 * Behaviour subject holding the reward chosen for redemption, starting with a null value.
 */
using BusinessLogic.Core.Models.Rewards;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.RewardsModule.Subjects
{
    public sealed class RewardToRedeemSubject : MitarelBehaviorSubject<NorratecRewardBase>
    {
        public RewardToRedeemSubject() : base(null)
        {
        }
    }
}
