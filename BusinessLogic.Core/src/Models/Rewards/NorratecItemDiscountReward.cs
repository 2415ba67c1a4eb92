/*
 * A reward that adds a discount type and value to the common reward fields. Both constructors let
 * NorratecRewardBase fill the shared fields from the API model or the cached model first, and then
 * copy the two discount values from that same source.
 */
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Cache;

namespace BusinessLogic.Core.Models.Rewards;

public class NorratecItemDiscountReward : NorratecRewardBase
{
    public RewardDiscountType DiscountType { get; }

    public decimal DiscountValue { get; }

    public NorratecItemDiscountReward(MemberItemDiscountRewardModel memberItemDiscountRewardModel)
        : base(memberItemDiscountRewardModel)
    {
        DiscountType = memberItemDiscountRewardModel.DiscountType;
        DiscountValue = memberItemDiscountRewardModel.DiscountValue;
    }

    public NorratecItemDiscountReward(CacheableNorratecItemDiscountReward cacheableNorratecItemDiscountReward)
        : base(cacheableNorratecItemDiscountReward)
    {
        DiscountType = cacheableNorratecItemDiscountReward.DiscountType;
        DiscountValue = cacheableNorratecItemDiscountReward.DiscountValue;
    }
}
