using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.Rewards;
using ApiService.DTO.Rewards;

namespace SolbeLio.RewardsModule.Models
{
    //Models to label all sales rewards so they are categorized for the rewards module
    public class SolbeLioSaleDiscountReward : NorratecDiscountReward
    {
        /// <summary>
        /// Built from the member API model.
        /// </summary>
        public SolbeLioSaleDiscountReward(MemberSaleDiscountRewardModel memberSaleDiscountRewardModel)
            : base(memberSaleDiscountRewardModel)
        {
        }

        /// <summary>
        /// Built from the cached form, so rewards read back from the cache get the same type.
        /// </summary>
        public SolbeLioSaleDiscountReward(CacheableNorratecDiscountReward cacheableNorratecDiscountReward)
            : base(cacheableNorratecDiscountReward)
        {
        }
    }
}
