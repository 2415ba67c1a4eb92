/*
 * Identifies a reward redemption by reward id and redemption code.
 */
namespace ApiService.DTO.Rewards;

public class RewardRedemptionArgumentsModel
{
	public string RewardId { get; set; }

	public string RedemptionCode { get; set; }
}
