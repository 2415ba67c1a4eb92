using Mopups.Services;
using SolbeLio.Maui.OrderingModule.Popups;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Orders;

public class DeliveryAddressTests(OpenStoresSelmeTraApp app) : IClassFixture<OpenStoresSelmeTraApp>
{
    [Fact]
    public async Task A_member_searches_a_delivery_address_and_their_order_is_delivered_there()
    {
        var phone = app.Phone;
        await app.MemberOnHomeAsync();
        await phone.Tap("Order");
        await phone.Tap("Delivery");
        await phone.Tap("Continue");
        await phone.Tap("Search for an address");
        await phone.Type("Search for an address", "Willis");
        await phone.Tap("Willis Street");
        Assert.Contains("Wellington 6011, Wellington", await phone.WaitFor("1 Willis Street"));
        await phone.Tap("Confirm address");
        var store = await phone.WaitFor("Confirm store");
        Assert.Contains("Delivery", store);
        Assert.Contains("Demo Coffee Lambton Quay", store);
        await phone.Tap("Confirm store");
        await phone.Tap("Start order");
        // Two rolls and the delivery fee pass the delivery order type's minimum of 15.00; the checkout
        // shows the address, the drop-off choice and the delivery fee as the delivery total.
        var id = await app.PayForBaconRollsAsync(2, async () =>
        {
            Assert.Matches(@"1 Willis Street\n *Meet at my door", await phone.WaitFor("1 Willis Street"));
            await phone.WaitFor("Delivery Total $05.00");
            // The address chosen again, Confirm address and Check new address tapped in quick succession
            // (within the popup's 150 ms fade, which the phone's taps wait out) show the last message alone.
            await phone.Tap("Deliver to");
            await phone.Tap("Search for an address");
            await phone.Type("Search for an address", "Willis");
            await phone.Tap("Willis Street");
            await phone.WaitFor("Wellington 6011");
            var popup = phone.Read(_ => (DeliveryAddressSelectorPopup)MopupService.Instance.PopupStack[^1]);
            phone.Read(_ => { popup.ViewModel.ConfirmAddressCommand.Execute(null); return 0; });
            await Task.Delay(50);
            phone.Read(_ => { popup.ViewModel.CheckNewAddressCommand.Execute(null); return 0; });
            Assert.DoesNotContain("Address needs to be", await phone.WaitFor("Continue with new address"));
            await phone.Tap("Continue with new address");
        });

        await app.Api.WaitForOutputAsync($@"\[delivery\] order {id} booked");
        await phone.Tap("RECEIVED YOUR ORDER");
        var status = await phone.WaitFor($"Your order - #{id}");
        Assert.Contains("Deliver to 1 Willis Street", status);
        Assert.Contains("Meet at my door", status);

        // The next order, a pick-up, shows no delivery total at checkout.
        await app.MemberOnHomeAsync();
        await app.PlaceOrderAsync(async () => Assert.DoesNotContain("Delivery Total", await phone.WaitFor("Pick up in")));
    }
}
