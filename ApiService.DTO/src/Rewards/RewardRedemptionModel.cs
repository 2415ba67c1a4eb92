/*
 * Pairs the arguments of a reward redemption with its result.
 */
namespace ApiService.DTO.Rewards;

public class RewardRedemptionModel
{
	public RewardRedemptionArgumentsModel Arguments { get; set; }
	public RewardRedemptionResultModel Result { get; set; }
}
