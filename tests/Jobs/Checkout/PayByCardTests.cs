/*
 * Three card-payment jobs, each with its own member mobile, all reaching checkout through
 * CheckoutSteps with a Long Black in the bag of a pick-up order. A card not ticked to save is used
 * for the order only. A saved card shows in the account and in My cards. A paid order shows on the
 * home page and is logged as approved and paid.
 */
using System.Net;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Checkout;

public class PaymentMethodTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_adds_a_new_card_as_the_payment_method_at_checkout()
    {
        var phone = app.Phone;
        var token = await CheckoutSteps.LogInMemberAsync(app, "211000102");
        await CheckoutSteps.StartPickUpOrderForLaterAsync(phone);
        await CheckoutSteps.AddLongBlackAndOpenBagAsync(phone);
        await CheckoutSteps.CheckoutWithNewCardAsync(phone, "4111111111111111");

        Assert.Contains("Visa X-1111", phone.Screen);
        // The API output naming the approved card's last four digits is awaited before the
        // member's saved cards are listed.
        await app.Api.WaitForOutputAsync("approved card ending 1111");
        // Not ticked to be saved: the card is for this order only.
        var (_, cards) = await app.Api.CallAsync(HttpMethod.Get, "members/my/creditCards", accessToken: token);
        Assert.Empty(cards!["Items"]!);
    }
}

public class SavedCardTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_saves_a_card_at_checkout_and_finds_it_in_my_cards()
    {
        var phone = app.Phone;
        var token = await CheckoutSteps.LogInMemberAsync(app, "211000103");
        await CheckoutSteps.StartPickUpOrderForLaterAsync(phone);
        await CheckoutSteps.AddLongBlackAndOpenBagAsync(phone);
        await CheckoutSteps.CheckoutWithNewCardAsync(phone, "5555555555554444", save: true);

        var (_, cards) = await app.Api.CallAsync(HttpMethod.Get, "members/my/creditCards", accessToken: token);
        // Assert.Single also returns the one saved card, whose CardType is then compared.
        Assert.Equal("MasterCard", (string?)Assert.Single(cards!["Items"]!)["CardType"]);
        // The checkout closes with its cross and one back; the account settings then lead to My
        // cards, which must show the last four digits.
        await phone.Tap("light_cross");
        await phone.Back();
        await phone.Tap("Account");
        await phone.Tap("cog_icon");
        await phone.Tap("My cards");
        Assert.Contains("4444", await phone.WaitFor("My cards"));
    }
}

public class CheckoutAndPayTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_pays_the_order_by_card_and_the_home_page_shows_it_placed()
    {
        var phone = app.Phone;
        await CheckoutSteps.LogInMemberAsync(app, "211000104");
        await CheckoutSteps.StartPickUpOrderForLaterAsync(phone);
        await CheckoutSteps.AddLongBlackAndOpenBagAsync(phone);
        await CheckoutSteps.CheckoutWithNewCardAsync(phone, "4111111111111111");
        await phone.Tap("Confirm & Pay");

        Assert.Contains("1 Long Black", await phone.WaitFor("== HomePage =="));
        // The order number captured from the approval line ties the paid line to the same order.
        var order = (await app.Api.WaitForOutputAsync(@"order (\d+): 4\.50 by card approved")).Groups[1].Value;
        await app.Api.WaitForOutputAsync($@"order {order} paid, total 4\.50");
    }
}
