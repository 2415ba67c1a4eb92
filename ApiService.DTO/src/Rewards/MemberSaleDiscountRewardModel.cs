/*
 * Member reward with a sale discount type and decimal value.
 */
namespace ApiService.DTO.Rewards;

public class MemberSaleDiscountRewardModel : MemberBaseRewardModel
{
	public RewardDiscountType DiscountType { get; set; }

	public decimal DiscountValue { get; set; }
}
