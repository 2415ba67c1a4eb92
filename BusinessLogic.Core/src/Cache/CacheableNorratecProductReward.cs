/*
 * Holds a settable copy of a product reward's PLU and product id, with the base class handling the
 * shared reward fields, so the reward can be stored and read back.
 */
using System;
using BusinessLogic.Core.Models.Rewards;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecProductReward : CacheableNorratecRewardBase
    {
        public long Plu { get; set; }
        public long ProductId { get; set; }

        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecProductReward()
        {
        }

        public CacheableNorratecProductReward(NorratecProductReward norratecProductReward) : base(norratecProductReward)
        {
            // Only the identifiers are copied, not the Product object, so a reward rebuilt from
            // this copy has no Product until one is assigned again.
            Plu = norratecProductReward.Plu;
            ProductId = norratecProductReward.ProductId;
        }
    }
}
