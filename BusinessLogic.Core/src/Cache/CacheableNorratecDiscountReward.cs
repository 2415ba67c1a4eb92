/*
 * Holds a settable copy of a discount reward's type and value that can be stored and read back,
 * with the base class copying the shared reward fields. The parameterless constructor is marked
 * for serializer use only, and the other constructor copies from a NorratecDiscountReward.
 */
using System;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Rewards;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecDiscountReward : CacheableNorratecRewardBase
    {
        public RewardDiscountType DiscountType { get; set; }
        public decimal DiscountValue { get; set; }

        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecDiscountReward()
        {
            
        }

        /// <summary>
        /// Keep in step with the NorratecDiscountReward constructor that reads this copy back.
        /// </summary>
        public CacheableNorratecDiscountReward(NorratecDiscountReward norratecDiscountReward) : base(norratecDiscountReward)
        {
            DiscountType = norratecDiscountReward.DiscountType;
            DiscountValue = norratecDiscountReward.DiscountValue;
        }
    }
}
