using Tests.Jobs.Harness;

namespace Tests.Jobs.Checkout;

public class OrderTypeTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_orders_for_pick_up_at_a_chosen_store_and_time_and_the_bag_shows_both()
    {
        var phone = app.Phone;
        await CheckoutSteps.LogInMemberAsync(app, "211000101");
        await CheckoutSteps.StartPickUpOrderForLaterAsync(phone);
        Assert.Contains("Demo Coffee Lambton Quay", phone.Screen);
        await CheckoutSteps.AddLongBlackAndOpenBagAsync(phone);

        // The bag's header: the order type, the store and the chosen pick-up time ("15 DEC 26 - 10:00AM").
        var bag = await phone.WaitFor("- 10:00");
        Assert.Contains("Pick up", bag);
        Assert.Contains("Demo Coffee Lambton Quay", bag);
    }
}
