/*
 * A cacheable record of a member's sale-discount reward: the shared reward fields plus a discount
 * type and value. It declares no constructor, so each property starts at its default until set.
 */
using System;
using System.Collections.Generic;
using MITAREL.PersistentStorage.Abstractions;
using ApiService.DTO.Rewards;

namespace LocalStorageService.DTO.Rewards
{
    public class CacheableLocalMemberSaleDiscountRewardModel : CacheableItem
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
        /// <summary>
        /// Type and value are stored side by side; nothing here relates DiscountValue to
        /// DiscountType or bounds its range.
        /// </summary>
        public RewardDiscountType DiscountType { get; set; }
        public decimal DiscountValue { get; set; }
    }

}
