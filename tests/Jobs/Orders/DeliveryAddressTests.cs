using Tests.Jobs.Harness;

namespace Tests.Jobs.Orders;

public class DeliveryAddressTests(OpenStoresSelmeTraApp app) : IClassFixture<OpenStoresSelmeTraApp>
{
    [Fact]
    public async Task A_member_searches_a_delivery_address_chooses_it_and_goes_on_to_the_store()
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
    }
}
