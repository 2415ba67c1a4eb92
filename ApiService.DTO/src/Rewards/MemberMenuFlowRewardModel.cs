/*
 * Member reward tied to one menu flow by MenuFlowId.
 */
namespace ApiService.DTO.Rewards;

public class MemberMenuFlowRewardModel : MemberBaseRewardModel
{
	public int MenuFlowId { get; set; }
}
