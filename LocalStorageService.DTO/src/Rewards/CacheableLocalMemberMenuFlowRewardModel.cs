/*
 * A cacheable record of a member's menu-flow reward: identity, dates, display text, redemption
 * code and status, images and the granted menu flow. It declares no constructor, so strings and
 * Images start null until a setter fills them.
 */
using System;
using System.Collections.Generic;

using MITAREL.PersistentStorage.Abstractions;
using ApiService.DTO.Rewards;

namespace LocalStorageService.DTO.Rewards
{
    public class CacheableLocalMemberMenuFlowRewardModel : CacheableItem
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
        public int MenuFlowId { get; set; }
    }
}
