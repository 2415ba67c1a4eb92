/*
 * Two tests drive the shared fixture's app through upsell offers. One builds a two-drink bundle,
 * accepts the cookie offer and checks the bag's lines and total. The other adds a muffin, accepts
 * the bag's long black offer at its lower price and checks that the long black leaves the bag with
 * the muffin.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Customisation;

public class UpsellTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task Coffee_for_two_offers_a_cookie_and_the_accepted_cookie_goes_to_the_bag_beside_it()
    {
        var phone = app.Phone;
        await Ordering.ToMenuAsync(app);
        await phone.Tap("Coffee");
        await phone.Tap("Coffee for two");
        // Taps the first numbered element at or below the line reading exactly "Flat White",
        // picking that drink for the bundle.
        await Ordering.TapBelow(phone, "Flat White");
        await phone.Tap("Add to order");
        await phone.WaitFor("popup: MenuFlowPopup");
        await Ordering.TapBelow(phone, "Long Black");
        await phone.Tap("Add to order");
        await phone.WaitFor("popup: MenuFlowPopup");
        // With both drinks picked, this tap adds the bundle, and the cookie offer follows.
        await phone.Tap("Add to order");

        await phone.WaitFor("Add a cookie for 2.00?");
        await phone.Tap("Add to order");
        await phone.Tap("Add a cookie");
        await Ordering.TapBelow(phone, "Cookie");
        await phone.WaitFor("$2.00");
        await phone.Tap("Add to order");
        await phone.WaitGone("popup: MenuFlowPopup");

        var bag = await Ordering.ToBagAsync(phone);
        Assert.Contains("Coffee for two\n  $9.00\n  Flat White, Long Black", bag);
        Assert.Contains("Cookie with your coffees\n  $2.00\n  Cookie", bag);
        // The bundle's $9.00 plus the $2.00 cookie makes $11.00.
        Assert.Contains("Total\n$11.00", bag);
    }

    [Fact]
    public async Task The_bag_offers_a_long_black_with_a_muffin_at_the_upsell_price_and_drops_it_with_the_muffin()
    {
        var phone = app.Phone;
        await Ordering.ToMenuAsync(app);
        await phone.Tap("Bakery");
        await phone.Tap("Blueberry Muffin");
        await phone.WaitFor("Baked this morning");
        await phone.Tap("Add to order");
        await phone.WaitGone("popup: ProductPopup");
        await Ordering.ToBagAsync(phone);

        await phone.WaitFor("Make it a Combo\nAdd a Long Black for 3.50?");
        // A long black can be customised, so it opens in the product popup first.
        await phone.Tap("CircleIconButton");
        await phone.WaitFor("popup: ProductPopup");
        await phone.Tap("Add to order");
        var bag = await phone.WaitFor("Long Black\n  $3.50");
        // Once accepted, the offer is no longer shown.
        Assert.DoesNotContain("Make it a Combo", bag);

        // The first element under the muffin's line takes it out of the bag.
        await Ordering.TapBelow(phone, "Blueberry Muffin");
        bag = await phone.WaitGone("Blueberry Muffin");
        Assert.DoesNotContain("Long Black\n  $3.50", bag);
    }
}
