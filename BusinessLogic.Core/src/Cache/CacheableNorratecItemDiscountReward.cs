/*
 * Caches an item discount reward, adding the discount type and value to the common reward fields.
 * The base constructor runs first and copies the shared fields, then this constructor copies the
 * two discount fields from the same model.
 */
using System;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Rewards;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecItemDiscountReward : CacheableNorratecRewardBase
    {
        public RewardDiscountType DiscountType { get; set; }
        /// <summary>
        /// Decimal on both sides, so the value is cached without conversion or rounding.
        /// </summary>
        public decimal DiscountValue { get; set; }

        /// <summary>
        /// LiteDB constructor (Do not use).
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecItemDiscountReward()
        {
        }

        public CacheableNorratecItemDiscountReward(NorratecItemDiscountReward itemDiscountRewardModel)
            : base(itemDiscountRewardModel)
        {
            DiscountType = itemDiscountRewardModel.DiscountType;
            DiscountValue = itemDiscountRewardModel.DiscountValue;
        }
    }
}
