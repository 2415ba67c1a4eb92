using Tests.Jobs.Harness;

namespace Tests.Jobs.Customisation;

public class ProductCustomisationTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_flat_white_with_oat_milk_and_an_extra_shot_goes_to_the_bag_at_its_price()
    {
        var phone = app.Phone;
        await Ordering.ToMenuAsync(app);
        await phone.Tap("Coffee");
        await phone.Tap("Flat White");
        await phone.Tap("Milk");
        await phone.Tap("Oat milk");
        await phone.WaitFor("$5.80");
        // Tapped again, the oat milk comes off (no milk chosen), and a third tap puts it back.
        await phone.Tap("Oat milk + $0.80");
        await phone.WaitFor("0/1");
        await phone.Tap("Oat milk + $0.80");
        await phone.WaitFor("$5.80");
        await phone.Tap("Extras");
        await Ordering.TapBelow(phone, "Extra shot");
        await phone.WaitFor("1/3");
        // The milk section, closed as the extras opened, names the milk chosen.
        Assert.Contains("Milk\n  Change\n  Oat milk\n", await phone.WaitFor("$6.80"));
        await phone.Tap("Add to order");
        await phone.WaitGone("popup: ProductPopup");

        var bag = await Ordering.ToBagAsync(phone);
        Assert.Contains("Flat White\n  $6.80\n  Regular, Extra shot", bag);
        Assert.Contains("Total\n$6.80", bag);

        // At checkout the line is at its price too, the oat milk counted once.
        Assert.Contains("Flat White\n$6.80\n", await Ordering.ToCheckoutAsGuestAsync(phone));
    }

    [Fact]
    public async Task A_long_black_s_extra_tapped_again_comes_off()
    {
        var phone = app.Phone;
        await Ordering.ToMenuAsync(app);
        await phone.Tap("Coffee");
        await phone.Tap("Long Black");
        await phone.Tap("Add something else");
        await phone.Tap("Cinnamon + $0.30");
        await phone.WaitFor("1/2");
        await phone.Tap("Cinnamon + $0.30");
        Assert.Contains("20 kj\n$4.50", await phone.WaitFor("0/2"));
    }
}
