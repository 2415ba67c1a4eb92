/*
 * A reward that adds a discount type and value to the common reward fields. It mirrors the
 * item-discount reward but is built from the sale-discount API model or its cached form, and in
 * both cases the base class fills the shared fields before the two discount values are copied.
 */
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Cache;

namespace BusinessLogic.Core.Models.Rewards;

public class NorratecSaleDiscountReward : NorratecRewardBase
{
    public RewardDiscountType DiscountType { get; }

    public decimal DiscountValue { get; }

    public NorratecSaleDiscountReward(MemberSaleDiscountRewardModel memberSaleDiscountReward)
        : base(memberSaleDiscountReward)
    {
        DiscountType = memberSaleDiscountReward.DiscountType;
        DiscountValue = memberSaleDiscountReward.DiscountValue;
    }

    public NorratecSaleDiscountReward(CacheableNorratecSaleDiscountReward cacheableNorratecSaleDiscountReward)
        : base(cacheableNorratecSaleDiscountReward)
    {
        DiscountType = cacheableNorratecSaleDiscountReward.DiscountType;
        DiscountValue = cacheableNorratecSaleDiscountReward.DiscountValue;
    }
}
