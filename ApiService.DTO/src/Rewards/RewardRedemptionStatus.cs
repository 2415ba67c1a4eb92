/*
 * Reward redemption state; NotRedeemed is 0 and the default.
 */
namespace ApiService.DTO.Rewards
{
    public enum RewardRedemptionStatus
    {
        NotRedeemed,
        Pending,
        Redeemed
    }
}
