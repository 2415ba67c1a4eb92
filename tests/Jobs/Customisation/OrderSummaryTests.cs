using System.Text.RegularExpressions;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Customisation;

public class OrderSummaryTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task The_bag_sums_up_the_order_where_it_is_picked_up_its_items_and_totals_with_tax()
    {
        var phone = app.Phone;
        await Ordering.ToMenuAsync(app);
        // The store that the set-up confirms is the one the menu names; which one that is depends on the stores' hours.
        var store = Regex.Match(phone.Screen, @"Pick up at:\n\[\d+\] > (Demo Coffee [^\n]+)\n").Groups[1].Value;
        await phone.Tap("Bakery");
        await phone.Tap("Cookie");
        await phone.WaitFor("Chocolate chip");
        await phone.Tap("Add to order");
        await phone.WaitGone("popup: ProductPopup");
        await phone.Tap("go_back_arrow_icon");
        await phone.Tap("Coffee");
        await phone.Tap("Long Black");
        await phone.Tap("Add to order");
        await phone.WaitGone("popup: ProductPopup");

        var bag = await Ordering.ToBagAsync(phone);
        Assert.Contains($"[1] > Pick up\n{store}\n", bag);
        Assert.Contains("Cookie\n  $3.00\n", bag);
        Assert.Contains("Long Black\n  $4.50\n", bag);
        // Prices include 15% tax: 7.50 is 6.52 and 0.98 of tax.
        Assert.Contains("Subtotal + Tax\n$6.52 + $0.98\nTotal\n$7.50", bag);
        Assert.Contains("2 items | Checkout", bag);
    }
}
