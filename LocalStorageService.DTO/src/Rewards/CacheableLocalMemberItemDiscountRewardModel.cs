/*
 * A cacheable item-discount reward holding only a discount type and value, both starting at their
 * defaults.
 */
using MITAREL.PersistentStorage.Abstractions;
using ApiService.DTO.Rewards;

namespace LocalStorageService.DTO.Rewards
{
    public class CacheableLocalMemberItemDiscountRewardModel : CacheableItem
    {
        public RewardDiscountType DiscountType { get; set; }
        public decimal DiscountValue { get; set; }
    }
}
