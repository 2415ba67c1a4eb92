/*
 * Checks the bag's quantity counter for one Long Black: added from the menu, raised to two, then
 * lowered back to one and out of the bag.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Customisation;

public class CartTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_long_black_added_to_the_bag_is_counted_up_then_down_and_out_of_it()
    {
        var phone = app.Phone;
        await Ordering.ToMenuAsync(app);
        await phone.Tap("Coffee");
        await phone.Tap("Long Black");
        await phone.Tap("Add to order");
        await phone.WaitGone("popup: ProductPopup");
        var bag = await Ordering.ToBagAsync(phone);
        Assert.Contains("Long Black\n  $4.50\n  [6] (image circle_icon_button_remove)\n  1\n", bag);
        Assert.Contains("1 item | Checkout", bag);

        // Below the item's name, the first numbered view is the remove button ([6] above). So skip
        // 1 taps the next one, the add, which raises the total from $4.50 to $9.00.
        await Ordering.TapBelow(phone, "Long Black", skip: 1);
        bag = await phone.WaitFor("Total\n$9.00");
        Assert.Contains("2 items | Checkout", bag);

        await Ordering.TapBelow(phone, "Long Black");
        await phone.WaitFor("Total\n$4.50");
        await Ordering.TapBelow(phone, "Long Black");
        bag = await phone.WaitFor("Your bag is empty");
        Assert.DoesNotContain("Long Black", bag);
    }
}
