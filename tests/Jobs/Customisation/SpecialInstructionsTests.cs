/*
 * Drives the LorbeBex app as a user would. A flat white is given special instructions, added to
 * the order and then opened again from the bag, where its item screen must still show the
 * instructions.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Customisation;

/// <summary>LorbeBex lets products take special instructions (SelmeTra's settings do not).</summary>
public class SpecialInstructionsTests(LorbeBexApp app) : IClassFixture<LorbeBexApp>
{
    [Fact]
    public async Task A_flat_white_keeps_its_special_instructions_in_the_bag()
    {
        var phone = app.Phone;
        await Ordering.ToMenuAsync(app);
        await phone.Tap("Coffee");
        await phone.Tap("Flat White");
        await phone.Tap("Special instructions");
        await phone.Type("Enter instructions", "Extra hot please");
        await phone.Tap("Done");
        // WaitFor ignores case. Here it checks that the instruction sits indented under its
        // heading before the product is added.
        await phone.WaitFor("Special instructions\n  Extra hot please");
        await phone.Tap("Add to order");
        // The product popup must have closed before the test moves to the bag.
        await phone.WaitGone("popup: ProductPopup");

        await Ordering.ToBagAsync(phone);
        await phone.Tap("Flat White");
        var item = await phone.WaitFor("Update order");
        Assert.Contains("Special instructions\n  Extra hot please", item);
    }
}
