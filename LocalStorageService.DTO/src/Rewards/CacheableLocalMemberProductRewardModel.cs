/*
 * A cacheable record of a member's product reward, with the same reward fields as the menu-flow
 * reward plus the product's Plu, ProductId and associated menu flows. It declares no constructor
 * and is filled through setters.
 */
using System;
using System.Collections.Generic;

using MITAREL.PersistentStorage.Abstractions;
using ApiService.DTO.Rewards;

namespace LocalStorageService.DTO.Rewards
{
    public class CacheableLocalMemberProductRewardModel : CacheableItem
    {
        public string RewardId { get; set; }
        public DateTime IssuedDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public bool IsBirthDayReward { get; set; }
        public string CustomerFriendlyName { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        public string RedemptionCode { get; set; }
        public RewardRedemptionStatus RedemptionStatus { get; set; }
        public List<RewardImageData> Images { get; set; }
        public long Plu { get; set; }
        public long ProductId { get; set; }
        /// <summary>
        /// Starts as an empty read-only wrapper rather than null. Adding to it through ICollection
        /// throws NotSupportedException, so replace it through the setter instead.
        /// </summary>
        public IEnumerable<AssociatedMenuFlow> AssociatedMenuFlows { get; set; } = new List<AssociatedMenuFlow>().AsReadOnly();
    }
}
