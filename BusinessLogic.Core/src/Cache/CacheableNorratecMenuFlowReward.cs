/*
 * Caches a menu flow reward. The base constructor copies the shared reward fields from the model,
 * and this class adds only the menu flow id.
 */
using System;
using BusinessLogic.Core.Models.Rewards;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecMenuFlowReward : CacheableNorratecRewardBase
    {
        /// <summary>
        /// Copied from the model's MenuFlowId with no lookup or check.
        /// </summary>
        public int MenuFlowId { get; set; }

        /// <summary>
        /// LiteDB constructor (Do not use).
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecMenuFlowReward()
        {
        }

        public CacheableNorratecMenuFlowReward(NorratecMenuFlowReward norratecMenuFlowReward)
            : base(norratecMenuFlowReward)
        {
            MenuFlowId = norratecMenuFlowReward.MenuFlowId;
        }
    }
}
