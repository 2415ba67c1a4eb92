using Newtonsoft.Json.Linq;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Rewards;

public class RewardsTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    private JobPhone Phone => app.Phone;

    [Fact]
    public async Task A_member_sees_their_rewards_and_coffee_card()
    {
        await Member.ToHomeAsync(app);
        await Phone.Tap("Rewards");

        var rewards = await Phone.WaitFor("Welcome coffee");
        Assert.Contains("== RewardsPage ==", rewards);
        Assert.Contains("Rita, You have rewards!", rewards);
        Assert.Contains("Coffee card", rewards);
        Assert.Contains("0/5", rewards);
    }

    [Fact]
    public async Task A_member_opens_a_reward_and_sees_its_details()
    {
        await Member.ToHomeAsync(app);
        await Phone.Tap("Rewards");
        await Phone.Tap("Welcome coffee");

        var details = await Phone.WaitFor("A free regular coffee on us");
        Assert.Contains("== popup: RewardPopup ==", details);
        Assert.Contains("Redeem", details);
    }

    [Fact]
    public async Task A_member_redeems_a_free_coffee_through_its_reward_flow()
    {
        await Member.ToHomeAsync(app);
        await Phone.Tap("Rewards");
        await Phone.Tap("Welcome coffee");
        await Phone.Tap("Redeem");
        await Member.PickUpLaterAsync(Phone);
        await Phone.WaitFor("Choose your coffee");
        await Phone.Tap("CircleIconButton");
        await Phone.WaitFor("Milk");
        await Phone.Tap("Add to order");
        await Phone.WaitFor("01");
        await Phone.Tap("Add to order");
        await Phone.WaitFor("== OrderPage ==");
        await Phone.Tap("Bag");

        var bag = await Phone.WaitFor("Reward Redeemed");
        Assert.Contains("Free coffee", bag);
        Assert.Contains("Welcome coffee", bag);
        Assert.Contains("Flat White", bag);
        Assert.Matches(@"Total\s+\$0\.00", await Phone.WaitFor("Checkout"));
    }

    [Fact]
    public async Task A_member_activates_a_voucher_code_and_gets_its_reward()
    {
        await Member.ToHomeAsync(app);
        await Phone.Tap("Rewards");
        await Phone.WaitFor("Add discount code");
        await Phone.Tap("ImageButton");
        await Phone.Type("promotion code", "COMBO2024");
        await Phone.Tap("Add");

        var rewards = await Phone.WaitFor("Free breakfast combo");
        Assert.Contains("== RewardsPage ==", rewards);
        var (_, active) = await app.Api.CallAsync(HttpMethod.Get, "members/my/Rewards/Active", accessToken: Member.AccessToken(app));
        Assert.Contains("Free breakfast combo", active!.ToString());
    }
}
