/*
 * Reward discount kinds; None is -1, so the default reads as Amount (0).
 */
namespace ApiService.DTO.Rewards
{
    public enum RewardDiscountType
    {
        None = -1,
        Amount,
        Percentage,
        Free
    }
}
