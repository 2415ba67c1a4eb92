/*
 * Holds the fields common to the cached rewards; the item discount, sale discount and menu flow
 * reward caches derive from it. Each derived type passes its model to the protected constructor.
 * That constructor copies identity, text, dates, redemption details and flags directly, and turns
 * each image into a string.
 */
using System;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Rewards;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Core.Cache
{
    public abstract class CacheableNorratecRewardBase : CacheableItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// ExpiryDate is nullable and copied as-is, while IssuedDate always holds a value.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }
        public DateTime IssuedDate { get; set; }
        public bool IsBirthDayReward { get; set; }
        public string DefaultImage { get; set; }
        public string ForDetailsImage { get; set; }
        public string ForListImage { get; set; }
        public string ForMobileImage { get; set; }
        public string RedemptionCode { get; set; }
        public RewardRedemptionStatus RedemptionStatus { get; set; }
        public bool IsNew { get; set; }

        /// <summary>
        /// LiteDB constructor (Do not use).
        /// </summary>
        [System.Obsolete("For LiteDB serialization purposes only")]
        protected CacheableNorratecRewardBase()
        {
        }

        protected CacheableNorratecRewardBase(NorratecRewardBase rewardBase)
        {
            Id = rewardBase.Id;
            Name = rewardBase.Name;
            Description = rewardBase.Description;
            ExpiryDate = rewardBase.ExpiryDate;
            IssuedDate = rewardBase.IssuedDate;
            RedemptionCode = rewardBase.RedemptionCode;
            RedemptionStatus = rewardBase.RedemptionStatus;
            IsBirthDayReward = rewardBase.IsBirthDayReward;
            // Each image is stored as its ToString() text, and a null image becomes an empty
            // string rather than null. Name, Description and RedemptionCode get no such
            // substitution and are copied as they are.
            DefaultImage = rewardBase.DefaultImage?.ToString() ?? string.Empty;
            ForDetailsImage = rewardBase.ForDetailsImage?.ToString() ?? string.Empty;
            ForListImage = rewardBase.ForListImage?.ToString() ?? string.Empty;
            ForMobileImage = rewardBase.ForMobileImage?.ToString() ?? string.Empty;
            IsNew = rewardBase.IsNew;
        }
    }
}
