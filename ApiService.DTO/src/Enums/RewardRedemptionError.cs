/*
 * Reward redemption errors numbered -1 (Unexpected), 0 (None) and 1 to 12 in declaration order;
 * the default is None, and inserting a member renumbers all later ones.
 */
namespace ApiService.DTO.Enums
{
    public enum RewardRedemptionError
    {
        Unexpected = -1,
        None,
        InvalidRewardId,
        RedeemedForCurrentOrder,
        BelongsToOtherMember,
        Expired,
        RedeemedWithOtherOrder,
        HasPendingRedemptionWithOtherOrder,
        RewardNotFound,
        InvalidRewardTypeForSale,
        InvalidRewardTypeForItem,
        InvalidRewardTypeForMenuFlow,
        RewardCannotBeRedeemedWithGivenMenuFlow,
        RewardDoesNotApplyToSelectedProduct
    }
}
