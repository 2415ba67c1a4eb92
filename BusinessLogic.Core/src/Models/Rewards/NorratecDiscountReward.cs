/*
 * Read-only discount reward for the business layer. It is built either from the API's member sale
 * discount model or from its cached copy. Both constructors hand the source to the base class and
 * then copy the same two fields, DiscountType and DiscountValue.
 */
using BusinessLogic.Core.Cache;
using ApiService.DTO.Rewards;

namespace BusinessLogic.Core.Models.Rewards
{
    public class NorratecDiscountReward : NorratecRewardBase
    {
        public RewardDiscountType DiscountType { get; }
        public decimal DiscountValue { get; }

        public NorratecDiscountReward(MemberSaleDiscountRewardModel memberSaleDiscountRewardModel) 
            : base(memberSaleDiscountRewardModel)
        {
            DiscountType = memberSaleDiscountRewardModel.DiscountType;
            DiscountValue = memberSaleDiscountRewardModel.DiscountValue;
        }
        /// <summary>
        /// Restores the reward from the cache. A field that is added here but not stored by the
        /// cacheable type comes back with its default value.
        /// </summary>
        public NorratecDiscountReward(CacheableNorratecDiscountReward cacheableNorratecDiscountReward) : base(cacheableNorratecDiscountReward)
        {
            DiscountType = cacheableNorratecDiscountReward.DiscountType;
            DiscountValue = cacheableNorratecDiscountReward.DiscountValue;
        }
    }
}
