/*
 * A member's rewards, split into four typed lists. Each list starts out empty, so callers can add
 * to it without first creating it.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Rewards;

public class GetMemberRewardsResponseModel
{
	public List<MemberItemDiscountRewardModel> ItemDiscountRewards { get; set; } = [];
	public List<MemberSaleDiscountRewardModel> SaleDiscountRewards { get; set; } = [];
	public List<MemberMenuFlowRewardModel> MenuFlowRewards { get; set; } = [];
	public List<MemberProductRewardModel> ProductRewards { get; set; } = [];
}
