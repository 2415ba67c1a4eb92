/*
 * Member reward with an item discount type and decimal value.
 */
namespace ApiService.DTO.Rewards;

public class MemberItemDiscountRewardModel : MemberBaseRewardModel
{
	public RewardDiscountType DiscountType { get; set; }
	public decimal DiscountValue { get; set; }
}
