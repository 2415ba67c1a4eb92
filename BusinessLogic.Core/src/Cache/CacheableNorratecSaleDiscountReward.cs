/*
 * Caches a sale discount reward, laid out the same way as the item discount reward. The base
 * constructor copies the common reward fields before the discount type and value are set here.
 */
using System;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Rewards;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecSaleDiscountReward : CacheableNorratecRewardBase
    {
        public RewardDiscountType DiscountType { get; set; }
        /// <summary>
        /// Decimal on both sides, so the value is cached without conversion.
        /// </summary>
        public decimal DiscountValue { get; set; }

        /// <summary>
        /// LiteDB constructor (Do not use).
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecSaleDiscountReward()
        {
        }

        public CacheableNorratecSaleDiscountReward(NorratecSaleDiscountReward norratecSaleDiscountReward)
            : base(norratecSaleDiscountReward)
        {
            DiscountType = norratecSaleDiscountReward.DiscountType;
            DiscountValue = norratecSaleDiscountReward.DiscountValue;
        }
    }
}
