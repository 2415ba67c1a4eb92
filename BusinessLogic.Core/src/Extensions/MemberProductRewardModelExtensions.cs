/*
 * Converts product rewards that are linked to at least one menu flow into menu-flow reward models.
 */
using ApiService.DTO.Rewards;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Extensions
{
    public static class MemberProductRewardModelExtensions
    {
        /// <summary>
        /// Rewards with no associated menu flows are dropped before mapping, so the First call in
        /// the mapper always has an element; ToList evaluates the result at once.
        /// </summary>
        public static IEnumerable<MemberMenuFlowRewardModel> ToMemberMenuFlowRewardModels(this IEnumerable<MemberProductRewardModel> productRewards)
        {
            return productRewards.Where(reward => reward.AssociatedMenuFlows.Any()).Select(productReward => productReward.ToMemberMenuFlowRewardModel()).ToList();
        }

        /// <summary>
        /// Only the first associated menu flow is kept, so a reward linked to several flows still
        /// yields a single model; the other fields are copied across one to one.
        /// </summary>
        private static MemberMenuFlowRewardModel ToMemberMenuFlowRewardModel(this MemberProductRewardModel productRewardModel)
        {
            return new MemberMenuFlowRewardModel
            {
                RewardId = productRewardModel.RewardId,
                IssuedDate = productRewardModel.IssuedDate,
                ExpiryDate = productRewardModel.ExpiryDate,
                IsBirthDayReward = productRewardModel.IsBirthDayReward,
                CustomerFriendlyName = productRewardModel.CustomerFriendlyName,
                CustomerFriendlyDescription = productRewardModel.CustomerFriendlyDescription,
                RedemptionCode = productRewardModel.RedemptionCode,
                RedemptionStatus = productRewardModel.RedemptionStatus,
                MenuFlowId = productRewardModel.AssociatedMenuFlows.First().MenuFlowId,
                Images = productRewardModel.Images
            };
        }
    }
}
