/*
 * Menu flow reward that can sit in the cart, built from either the member reward API model or its
 * cached form. Its price comes from the attached menu flow.
 */
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Models.Rewards;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models.MenuFlow;
using ApiService.DTO.Rewards;

namespace SolbeLio.RewardsModule.Models
{
    public class SolbeLioMenuFlowReward : NorratecMenuFlowReward, ISolbeLioCartItem
    {
        /// <summary>
        /// This property is get-only and never assigned, so it stays false.
        /// </summary>
        public bool CanIncreaseQuantity { get; }

        public override decimal TotalPrice => RewardMenuFlow?.TotalPrice ?? decimal.Zero;

        public SolbeLioMenuFlow RewardMenuFlow { get; set; }

        public SolbeLioMenuFlowReward(MemberMenuFlowRewardModel memberMenuFlowRewardModel) : base(memberMenuFlowRewardModel)
        {
        }

        public SolbeLioMenuFlowReward(CacheableNorratecMenuFlowReward cacheableNorratecMenuFlowReward) : base(cacheableNorratecMenuFlowReward)
        {
        }
    }
}
