/*
 * Member reward for a product, by PLU and id. AssociatedMenuFlows defaults to an empty read-only
 * list.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Rewards;

public class MemberProductRewardModel : MemberBaseRewardModel
{
	public long Plu { get; set; }
	public long ProductId { get; set; }
	public IEnumerable<AssociatedMenuFlow> AssociatedMenuFlows { get; set; } = new List<AssociatedMenuFlow>().AsReadOnly();
}
