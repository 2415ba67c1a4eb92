/*
 * Builds a Coffee for two from two flat whites, one plain and one with oat milk. It checks the
 * chosen list, the $9.80 price, the declined cookie upsell and the bag's line.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Customisation;

public class MultiSelectTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task Coffee_for_two_takes_two_flat_whites_made_differently()
    {
        var phone = app.Phone;
        await Ordering.ToMenuAsync(app);
        await phone.Tap("Coffee");
        await phone.Tap("Coffee for two");
        await Ordering.TapBelow(phone, "Flat White");
        await phone.Tap("Add to order");
        await phone.WaitFor("01");
        // The second flat white: its + opens the list of the flat whites chosen.
        await Ordering.TapBelow(phone, "Flat White", skip: 1);
        await phone.Tap("Add another option");
        await phone.Tap("Milk");
        await phone.Tap("Oat milk");
        await phone.Tap("Add to order");

        var chosen = await phone.WaitFor("Select your item");
        // Each flat white is its own line with its own add-on price, $0.00 and $0.80, and Add
        // another option is no longer offered.
        Assert.Contains("1x\n  Flat White\n  $0.00", chosen);
        Assert.Contains("1x\n  Flat White\n  $0.80", chosen);
        Assert.DoesNotContain("Add another option", chosen);
        await phone.Back();
        await phone.WaitFor("$9.80");
        await phone.Tap("Add to order");
        // Declines the cookie offered with it.
        await phone.WaitFor("Add a cookie for 2.00?");
        // Ordering.CloseAsync taps the upsell's cross until that popup is gone; the flow's popup
        // must then close as well.
        await Ordering.CloseAsync(phone, "UpsellMenuFlowPopup");
        await phone.WaitGone("popup: MenuFlowPopup");

        var bag = await Ordering.ToBagAsync(phone);
        Assert.Contains("Coffee for two\n  $9.80\n  Flat White, Flat White", bag);
        Assert.DoesNotContain("Cookie", bag);
    }
}
