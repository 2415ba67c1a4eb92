using System.Text.RegularExpressions;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Orders;

/// <summary>A member's pick-up order, placed and paid by card, then followed from the home page.</summary>
public class PlacedOrderTests(OpenStoresSelmeTraApp app) : IClassFixture<OpenStoresSelmeTraApp>
{
    private static readonly SemaphoreSlim Placing = new(1, 1);
    private static string? _orderId;

    /// <summary>Places the class's one order (the first test to need it does), answers its number.</summary>
    private async Task<string> PlacedOrderAsync()
    {
        await Placing.WaitAsync();
        try
        {
            if (_orderId is not null)
            {
                await app.MemberOnHomeAsync();
                return _orderId;
            }

            var phone = app.Phone;
            await app.MemberOnHomeAsync();
            await phone.Tap("Order");
            await phone.Tap("Pick up");
            await phone.Tap("Continue");
            await phone.Tap("Confirm store");
            await phone.Tap("Start order");
            await phone.Tap("Hot breakfast");
            await phone.Tap("Bacon Roll");
            await phone.Tap("Add to order");
            await phone.WaitGone("Add to order");
            await phone.Tap("Bag");
            await phone.Tap("Checkout");
            await phone.Tap("Add payment method");
            await phone.Tap("Add new card");
            await phone.Type("Card number", "4111111111111111");
            await phone.Type("Expiry", "12/49");
            await phone.Type("CVV", "123");
            await phone.Tap("Add card");
            await phone.WaitFor("Visa X-1111");
            await phone.Tap("Confirm & Pay");
            await phone.WaitFor("Your order has been successfully placed");
            _orderId = (await app.Api.WaitForOutputAsync(@"\[orders\] order (\d+) paid, total 9\.00")).Groups[1].Value;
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
        Assert.Contains("Bacon Roll", status);
        await phone.Tap("Close");
        await phone.WaitGone($"Your order - #{id}");
    }

    [Fact]
    public async Task A_member_who_has_arrived_tells_the_store_their_car_registration()
    {
        var id = await PlacedOrderAsync();
        var phone = app.Phone;
        await phone.Tap("I've arrived!");
        await phone.Type("Car registration", "ABC123");
        await phone.Tap("Confirm");

        await app.Api.WaitForOutputAsync($@"\[kitchen\] order {id}: customer arrived \(1=ABC123\)");
        Assert.Contains("(I've arrived!) (disabled)", await phone.WaitFor("(I've arrived!) (disabled)"));
    }
}
