/*
 * UI tests of the member's rewards on the test phone: the rewards page, a reward's details,
 * redeeming a free coffee into an order, and activating voucher codes. Each test reaches home
 * through Member.ToHomeAsync and then taps and waits on screen text. The voucher tests also read
 * the backend's active rewards through ActiveRewardsAsync, which calls app.Api with the token from
 * Member.AccessToken(app). This lets them check the stored state as well as the screen.
 */
using System.Text.RegularExpressions;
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
        // The greeting and the "0/5" coffee card count come from the member data the fixture
        // provides.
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
        // Redeem starts an ordering flow, so the same pick-up step as a normal order follows.
        await Phone.Tap("Redeem");
        await Member.PickUpLaterAsync(Phone);
        await Phone.WaitFor("Choose your coffee");
        // This taps a control by the name "CircleIconButton" because the step has no text label to
        // tap.
        await Phone.Tap("CircleIconButton");
        await Phone.WaitFor("Milk");
        await Phone.Tap("Add to order");
        await Phone.WaitFor("01");
        // The screen has two "Add to order" taps: the first is on the coffee's options and the
        // second is on the step that follows.
        await Phone.Tap("Add to order");
        await Phone.WaitFor("== OrderPage ==");
        await Phone.Tap("Bag");

        // The bag shows the redeemed reward together with the product, and the asserts check that
        // both are there.
        var bag = await Phone.WaitFor("Reward Redeemed");
        Assert.Contains("Free coffee", bag);
        Assert.Contains("Welcome coffee", bag);
        Assert.Contains("Flat White", bag);
        // The total is shown once the backend has recalculated the order.
        Assert.Matches(@"Total\s+\$0\.00\s", await Phone.WaitUntil("the order's total", screen => Regex.IsMatch(screen, @"Total\s+\$")));
    }

    [Fact]
    public async Task A_member_activates_a_voucher_code_and_gets_its_reward()
    {
        await Member.ToHomeAsync(app);
        await Phone.Tap("Rewards");
        await Phone.WaitFor("Add discount code");
        // "ImageButton" opens the voucher popup, in which the code is typed into the "promotion
        // code" field.
        await Phone.Tap("ImageButton");
        await Phone.Type("promotion code", "COMBO2024");
        await Phone.Tap("Add");

        var rewards = await Phone.WaitFor("Free breakfast combo");
        Assert.Contains("== RewardsPage ==", rewards);
        // Besides the screen, the reward must also be among the rewards the backend holds, so the
        // code really was activated.
        Assert.Contains(await ActiveRewardsAsync(), reward => reward.ToString().Contains("Free breakfast combo"));
    }

    [Fact]
    public async Task An_unknown_voucher_code_is_refused_and_the_popup_stays_open_for_another_try()
    {
        await Member.ToHomeAsync(app);
        // The count is taken before any tap, so the last assert can show that a refused code adds
        // no reward.
        var before = await ActiveRewardsAsync();
        await Phone.Tap("Rewards");
        await Phone.WaitFor("Add discount code");
        await Phone.Tap("ImageButton");
        await Phone.Type("promotion code", "NOSUCHCODE");
        await Phone.Tap("Add");

        await Phone.WaitFor("Something went wrong");
        // The popup still shows the typed code after the error, so the member can correct it
        // without typing it again.
        Assert.Contains("NOSUCHCODE", await Phone.WaitFor("== popup: ActivateVoucherPopup =="));
        Assert.Equal(before.Count, (await ActiveRewardsAsync()).Count);
    }

    /// <summary>The member's active rewards as the backend holds them (one list per kind of reward).</summary>
    private async Task<List<JToken>> ActiveRewardsAsync() =>
        (await app.Api.CallAsync(HttpMethod.Get, "members/my/Rewards/Active", accessToken: Member.AccessToken(app))).Body!.SelectTokens("$.*[*]").ToList();
}
