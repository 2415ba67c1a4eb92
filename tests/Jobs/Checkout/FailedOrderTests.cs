using Tests.Jobs.Harness;

namespace Tests.Jobs.Checkout;

public class FailedOrderTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_declined_card_payment_fails_the_order_and_keeps_the_member_at_checkout()
    {
        var phone = app.Phone;
        var token = await CheckoutSteps.LogInMemberAsync(app, "211000105");
        await CheckoutSteps.StartPickUpOrderForLaterAsync(phone);
        await CheckoutSteps.AddLongBlackAndOpenBagAsync(phone);
        await CheckoutSteps.CheckoutWithNewCardAsync(phone, "4111111111111111", save: true);
        // The card is taken off the account elsewhere (another device) before the member pays: the gateway declines it.
        var (_, cards) = await app.Api.CallAsync(HttpMethod.Get, "members/my/creditCards", accessToken: token);
        await app.Api.CallAsync(HttpMethod.Delete, $"members/my/creditCards/{(long)cards!["Items"]![0]!["Id"]!}", accessToken: token);
        await phone.Tap("Confirm & Pay");

        await app.Api.WaitForOutputAsync(@"order \d+: 4\.50 by card declined: Unknown payment account");
        // The member is told, and stays at checkout with the order as it was, to pay another way.
        await phone.WaitFor("An error occurred while processing payment");
        var screen = await phone.WaitGone("An error occurred while processing payment");
        Assert.Contains("Confirm & Pay", screen);
        Assert.Contains("Long Black", screen);
    }
}
