/*
 * Checks that a LorbeBex member's Rewards tab shows their rewards and a points Account Balance,
 * not Reward Dollars.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Rewards;

public class LorbeBexRewardsTests(LorbeBexApp app) : IClassFixture<LorbeBexApp>
{
    [Fact]
    public async Task A_LorbeBex_member_sees_their_rewards_with_their_points_account_balance()
    {
        await Member.ToHomeAsync(app);
        await app.Phone.Tap("Rewards");

        var rewards = await app.Phone.WaitFor("Welcome coffee");
        Assert.Contains("Coffee card", rewards);
        Assert.Contains("Account Balance", rewards);
        Assert.DoesNotContain("Reward Dollars", rewards);
    }
}
