/*
 * UI tests that drive the app on a test phone from the home page: one follows a promoted product
 * into an order and checks the bag, the other opens a call-out and follows it to sign-up. Each
 * test returns home through Member.BackHomeAsync and then alternates taps on visible text with
 * waits for text. Assertions run on the screen text that WaitFor returns, where pages and popups
 * show up as "== ... ==" markers.
 */
using System.Text.RegularExpressions;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Rewards;

public class PromotionsTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    private JobPhone Phone => app.Phone;

    [Fact]
    public async Task A_visitor_orders_a_promoted_product_from_the_home_page()
    {
        await Member.BackHomeAsync(app);
        await Phone.Tap("Try our muffins");
        await Phone.WaitFor("Baked every morning.");
        await Phone.Tap("Order now");
        // The shared helper answers the pick-up choice, so the product page appears next.
        await Member.PickUpLaterAsync(Phone);
        await Phone.WaitFor("Blueberry Muffin");
        await Phone.Tap("Add to order");
        await Phone.WaitFor("== OrderPage ==");
        await Phone.Tap("Bag");

        var bag = await Phone.WaitFor("Blueberry Muffin");
        Assert.Contains("== popup: OrderSummaryPopup ==", bag);
        // The bag can show its lines before any total, so WaitUntil first waits for some "Total $"
        // line and only then is the exact $4.50 matched.
        Assert.Matches(@"Total\s+\$4\.50\s", await Phone.WaitUntil("the order's total", screen => Regex.IsMatch(screen, @"Total\s+\$")));
    }

    [Fact]
    public async Task A_visitor_opens_a_call_out_and_is_taken_to_sign_up()
    {
        await Member.BackHomeAsync(app);
        await Phone.Tap("Free coffee");

        var callOut = await Phone.WaitFor("Buy 5 flat whites, the next one is on us.");
        Assert.Contains("== popup: CallOutPopup ==", callOut);
        await Phone.Tap("Sign up");

        var signUp = await Phone.WaitFor("Sign up with mobile number");
        Assert.Contains("== popup: LogInSignUpPopup ==", signUp);
    }
}
