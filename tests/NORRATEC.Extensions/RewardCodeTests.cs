/*
 * Checks GetRewardCode over an array of redemptions. It takes the first redemption whose Error is
 * None and returns its RewardId, or its RedemptionCode when RewardId is null. When no redemption
 * succeeded it returns an empty string.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Rewards;
using NORRATEC.Extensions;

namespace Tests.NORRATEC.Extensions;

public class RewardCodeTests
{
    /// <summary>
    /// The null-forgiving rewardId lets a test pass null and reach the fallback to the redemption
    /// code.
    /// </summary>
    private static RewardRedemptionModel Redemption(RewardRedemptionError error, string? rewardId, string code) => new()
    {
        Arguments = new RewardRedemptionArgumentsModel { RewardId = rewardId!, RedemptionCode = code },
        Result = new RewardRedemptionResultModel { Error = error }
    };

    [Fact]
    public void Reward_code_comes_from_the_first_redemption_without_error()
    {
        // R1 is skipped because its redemption expired, so R2 is the first redemption without an
        // error.
        Assert.Equal("R2", new[]
        {
            Redemption(RewardRedemptionError.Expired, "R1", "C1"),
            Redemption(RewardRedemptionError.None, "R2", "C2")
        }.GetRewardCode());
        Assert.Equal("C3", new[] { Redemption(RewardRedemptionError.None, null, "C3") }.GetRewardCode());
        Assert.Equal(string.Empty, new[] { Redemption(RewardRedemptionError.Unexpected, "R4", "C4") }.GetRewardCode());
    }
}
