using Tests.Jobs.Harness;

namespace Tests.Jobs.Orders;

/// <summary>A member's order that the store has finished (picked up), seen again from the home page and the account.</summary>
public class PastOrderTests(InstantOrdersSelmeTraApp app) : IClassFixture<InstantOrdersSelmeTraApp>
{
    private static readonly SemaphoreSlim Placing = new(1, 1);
    private static string? _orderId;

    /// <summary>
    /// Places the class's one order, a breakfast combo (flat white, bacon roll) and a bacon roll, $21.50
    /// (the first test to need it does); once the home page is refreshed
    /// it is the latest order and the feedback survey opens, which the member closes. Answers its number.
    /// </summary>
    private async Task<string> FinishedOrderAsync()
    {
        await Placing.WaitAsync();
        try
        {
            await app.MemberOnHomeAsync();
            if (_orderId is null)
            {
                _orderId = await PlaceMealAndRollAsync();
                await app.Phone.Tap("pull to refresh");
                await app.Phone.WaitFor("Rate your order");
                await app.Phone.Back();
                await app.Phone.WaitGone("Rate your order");
                // Closing the survey unanswered is the member's dismissal, which the API accepts.
                await app.Api.WaitForOutputAsync(@"POST /api/v3/customerSurveys/surveyResponse -> 200");
            }

            return _orderId;
        }
        finally
        {
            Placing.Release();
        }
    }

    private async Task<string> PlaceMealAndRollAsync()
    {
        var phone = app.Phone;
        await app.StartPickUpOrderAsync();
        await phone.Tap("Hot breakfast");
        await phone.Tap("Breakfast Combo");
        await phone.WaitFor("Choose your coffee");
        // The first choice of each step (Flat White, then Bacon Roll), as it comes.
        await phone.Tap("CircleIconButton");
        await phone.WaitFor("popup: MenuFlowProductCustomisationPopup");
        await phone.Tap("Add to order");
        await phone.WaitFor("STEP 2");
        await phone.Tap("CircleIconButton");
        await phone.WaitFor("popup: MenuFlowProductCustomisationPopup");
        await phone.Tap("Add to order");
        await phone.WaitFor("01");
        await phone.Tap("Add to order");
        await phone.WaitGone("popup: MenuFlowPopup");
        return await app.PayForBaconRollsAsync(1);
    }

    [Fact]
    public async Task A_member_sees_their_latest_order_on_the_home_page_and_opens_it()
    {
        var id = await FinishedOrderAsync();
        var phone = app.Phone;

        var home = await phone.WaitFor("LAST ORDER");
        Assert.Contains("Pick up at Demo Coffee Lambton Quay", home);
        Assert.Contains("$21.50", home);
        await phone.Tap("View order");
        var order = await phone.WaitFor($"PICK UP ORDER #{id}");
        Assert.Contains("Demo Coffee Lambton Quay", order);
        Assert.Contains("Breakfast Combo\n$12.50\nFlat White, Bacon Roll", order);
        Assert.Contains("Bacon Roll\n$9.00", order);
        Assert.Contains("Total\n$21.50", order);
        Assert.Contains("Paid with:\nVisa", order);
        // The order number opens the store's address and distance.
        await phone.Tap($"PICK UP ORDER #{id}");
        Assert.Contains("km away", await phone.WaitFor("100 Lambton Quay"));
        await phone.Back();
        await phone.WaitGone($"#{id}");
    }

    [Fact]
    public async Task A_member_lists_their_past_orders()
    {
        var id = await FinishedOrderAsync();
        var phone = app.Phone;
        await phone.Tap("Account");
        await phone.Tap("cog_icon");
        await phone.Tap("Past orders");

        var orders = await phone.WaitFor("PAST ORDER");
        Assert.Contains($"#{id}", orders);
        Assert.Contains("Pick up at Demo Coffee Lambton Quay", orders);
        Assert.Contains("2 items", orders);
        Assert.Contains("$21.50", orders);
        Assert.Contains("(Order it again)", orders);

        await phone.Tap($"#{id}");
        var order = await phone.WaitFor($"PICK UP ORDER #{id}");
        Assert.Contains("Bacon Roll", order);
        Assert.Contains("Total\n$21.50", order);
    }

    [Fact]
    public async Task A_member_orders_a_past_order_with_a_meal_again()
    {
        await FinishedOrderAsync();
        var phone = app.Phone;
        await phone.Tap("Account");
        await phone.Tap("cog_icon");
        await phone.Tap("Past orders");
        await phone.Tap("Order it again");
        await phone.Tap("Confirm store");
        await phone.Tap("Start order");
        await phone.WaitGone("Start order");

        // The meal and the plain item both come back.
        var bag = await Customisation.Ordering.ToBagAsync(phone);
        Assert.Contains("Breakfast Combo\n  $12.50\n  Flat White, Bacon Roll", bag);
        Assert.Contains("Bacon Roll\n  $9.00", bag);
        Assert.Contains("Total\n$21.50", bag);
    }
}
