/*
 * Follows one paid pick-up order from the home page. The first test to need it places the order,
 * and the other tests reuse its number. Each test then checks either the home page card, the
 * status page or the arrival notice, against the screen and the API's output.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Orders;

/// <summary>A member's pick-up order, placed and paid by card, then followed from the home page.</summary>
public class PlacedOrderTests(OpenStoresSelmeTraApp app) : IClassFixture<OpenStoresSelmeTraApp>
{
    /// <summary>
    /// Both fields are static, so they are shared by every test of the class, and the semaphore
    /// lets only one test place the order.
    /// </summary>
    private static readonly SemaphoreSlim Placing = new(1, 1);
    private static string? _orderId;

    /// <summary>Places the class's one order (the first test to need it does), answers its number.</summary>
    private async Task<string> PlacedOrderAsync()
    {
        await Placing.WaitAsync();
        try
        {
            // Later callers only go back to the home page, where every test starts.
            if (_orderId is not null)
            {
                await app.MemberOnHomeAsync();
                return _orderId;
            }

            await app.MemberOnHomeAsync();
            // PlaceOrderAsync pays for one bacon roll by card and answers the number taken from
            // the API's paid line.
            _orderId = await app.PlaceOrderAsync();
            return _orderId;
        }
        finally
        {
            Placing.Release();
        }
    }

    [Fact]
    public async Task A_member_places_a_pick_up_order_paid_by_card_and_sees_it_received_on_the_home_page()
    {
        var id = await PlacedOrderAsync();

        var home = await app.Phone.WaitFor("RECEIVED YOUR ORDER");
        Assert.Contains($"#{id}", home);
        Assert.Contains("Pick up at Demo Coffee Lambton Quay", home);
        Assert.Contains("1 item: 1 Bacon Roll", home);
        // 9.00 is the price of the single bacon roll, matching the one item shown on the card.
        await app.Api.WaitForOutputAsync($@"\[payments\] order {id}: 9\.00 by card approved");
    }

    [Fact]
    public async Task A_member_opens_the_current_order_and_sees_its_status()
    {
        var id = await PlacedOrderAsync();
        var phone = app.Phone;
        await phone.Tap("RECEIVED YOUR ORDER");

        var status = await phone.WaitFor($"Your order - #{id}");
        Assert.Contains("Has been received by the store and is being prepared", status);
        // Picked up today: the same-day text, not a later day's.
        Assert.Contains("Estimated pickup for ", status);
        Assert.Contains("Bacon Roll", status);
        await phone.Tap("Close");
        await phone.WaitGone($"Your order - #{id}");
    }

    [Fact]
    public async Task A_member_who_has_arrived_tells_the_store_their_car_registration()
    {
        var id = await PlacedOrderAsync();
        var phone = app.Phone;
        // Arrival is checked twice: the kitchen line in the API output carries the registration,
        // and the button is then shown disabled.
        await phone.Tap("I've arrived!");
        await phone.Type("Car registration", "ABC123");
        await phone.Tap("Confirm");

        // The parentheses are escaped because the text is a regular expression.
        await app.Api.WaitForOutputAsync($@"\[kitchen\] order {id}: customer arrived \(1=ABC123\)");
        Assert.Contains("(I've arrived!) (disabled)", await phone.WaitFor("(I've arrived!) (disabled)"));
    }
}
