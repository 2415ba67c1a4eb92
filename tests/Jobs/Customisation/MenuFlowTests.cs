/*
 * Walks the Breakfast Combo menu flow, choosing a large flat white with oat milk and a bacon roll
 * with a fried egg. It then checks the combo's single line and price in the bag and again at
 * checkout as a guest.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Customisation;

public class MenuFlowTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_breakfast_combo_of_a_large_oat_flat_white_and_a_bacon_roll_with_egg_goes_to_the_bag()
    {
        var phone = app.Phone;
        await Ordering.ToMenuAsync(app);
        await phone.Tap("Hot breakfast");
        await phone.Tap("Breakfast Combo");
        await phone.WaitFor("Choose your coffee");
        await Ordering.TapBelow(phone, "Flat White Large");
        await phone.Tap("Milk");
        await phone.Tap("Oat milk");
        // Each add-on's price is awaited before Add to order, so the option is chosen before the
        // step is confirmed.
        await phone.WaitFor("$0.80");
        await phone.Tap("Add to order");

        await phone.WaitFor("Your roll");
        await Ordering.TapBelow(phone, "Bacon Roll");
        await phone.Tap("Change");
        await phone.Tap("Fried egg");
        await phone.WaitFor("$2.00");
        await phone.Tap("Add to order");
        // The flow's last step must show $15.30, the price the bag and checkout then repeat.
        await phone.WaitFor("$15.30");
        await phone.Tap("Add to order");
        await phone.WaitGone("popup: MenuFlowPopup");

        var bag = await Ordering.ToBagAsync(phone);
        Assert.Contains("Breakfast Combo\n  $15.30\n  Flat White Large, Bacon Roll", bag);
        // The total is the sum of the lines, the meal's alone.
        Assert.Contains("Total\n$15.30", bag);

        var checkout = await Ordering.ToCheckoutAsGuestAsync(phone);
        Assert.Contains("Breakfast Combo\n$15.30\nFlat White Large, Bacon Roll\n", checkout);
    }
}
