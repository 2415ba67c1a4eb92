/*
 * Caches the result of fetching a member's rewards as a CacheableItem, grouped into four lists by
 * reward kind. The converting constructor takes all four lists from a
 * GetMemberRewardsResponseModel, while the parameterless constructor leaves each list empty.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Rewards;

using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.Rewards
{
    public class CacheableGetMemberRewardsResponseModel : CacheableItem
    {
        /// <summary>
        /// Each list starts empty through its initializer, so an instance built by the
        /// parameterless constructor has no null list until a setter assigns one.
        /// </summary>
        public List<MemberItemDiscountRewardModel> ItemDiscountRewards { get; set; } = new List<MemberItemDiscountRewardModel>();
        public List<MemberSaleDiscountRewardModel> SaleDiscountRewards { get; set; } = new List<MemberSaleDiscountRewardModel>();
        public List<MemberMenuFlowRewardModel> MenuFlowRewards { get; set; } = new List<MemberMenuFlowRewardModel>();
        public List<MemberProductRewardModel> ProductRewards { get; set; } = new List<MemberProductRewardModel>();

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableGetMemberRewardsResponseModel()
        {
        }

        public CacheableGetMemberRewardsResponseModel(GetMemberRewardsResponseModel getMemberRewardsResponseModel)
        {
            // These assignments run after the initializers and replace the empty lists, so a null
            // list in the source model becomes null here.
            ProductRewards = getMemberRewardsResponseModel.ProductRewards;
            ItemDiscountRewards = getMemberRewardsResponseModel.ItemDiscountRewards;
            MenuFlowRewards = getMemberRewardsResponseModel.MenuFlowRewards;
            SaleDiscountRewards = getMemberRewardsResponseModel.SaleDiscountRewards;
        }
    }
}
