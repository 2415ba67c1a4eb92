/*
 * Puts a cookie in the bag and tries two promotion codes: an ended one leaves the add button
 * disabled, and a running one takes 10% off.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Customisation;

public class PromoCodeTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task An_ended_promo_code_cannot_be_added_and_a_running_one_takes_ten_percent_off()
    {
        var phone = app.Phone;
        await Ordering.ToMenuAsync(app);
        await phone.Tap("Bakery");
        await phone.Tap("Cookie");
        await phone.WaitFor("Chocolate chip");
        await phone.Tap("Add to order");
        await phone.WaitGone("popup: ProductPopup");
        await Ordering.ToBagAsync(phone);

        await phone.Tap("Add Discount Code");
        // A code is checked as it is typed; an ended one is named so and cannot be added.
        await phone.Type("Enter promotion code", "SUMMER20");
        // The add button, view [3], shows as disabled next to the Expired note.
        Assert.Contains("[3] > Add promotion (disabled)", await phone.WaitFor("Expired"));
        await phone.Type("Enter promotion code", "WELCOME10");
        await phone.Tap("Add promotion");

        var bag = await phone.WaitFor("10% Discount applied");
        // 10% of the cookie's $3.00 is $0.30, leaving a total of $2.70.
        Assert.Contains("Discount\n-$0.30", bag);
        Assert.Contains("Total\n$2.70", bag);
    }
}
