/*
 * Runs member jobs against the SelmeTra app, each reaching the logged-in home page through
 * Member.ToHomeLoggedInAsync first. Each job then drives the phone through one feature and checks
 * the result on screen, through the API or in the API's output. The tests share one SelmeTraApp
 * fixture, so the opt-in and contact jobs back out of the settings popups they opened.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.App;

/// <summary>Jobs of a logged-in SelmeTra member, each from the home page.</summary>
public class MemberTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_opts_in_to_marketing_in_my_permissions()
    {
        var phone = app.Phone;
        await Member.ToHomeLoggedInAsync(app);
        await phone.Tap("Account");
        await phone.Tap("cog_icon");
        await phone.Tap("My Permissions");
        // The flag must be off before the tap for the later "Switch on" to prove the change;
        // WaitFor returns the screen text that is searched.
        Assert.Contains("Switch off", await phone.WaitFor("Marketing opt in"));
        await phone.Check("Marketing opt in");
        await phone.WaitFor("Switch on");

        // The saved value is read as currentUser's ReceivePromoAllowed, through a fresh API login
        // with the same credentials.
        var token = await app.Api.LogInAsync(Member.Mobile, Member.Password);
        Assert.True((bool)(await app.Api.CallAsync(HttpMethod.Get, "auth/member/currentUser", accessToken: token)).Body!["ReceivePromoAllowed"]!);
        // The first back is confirmed by "Nutritional information" showing again, before the
        // second back closes the popup.
        await phone.Back();
        await phone.WaitFor("Nutritional information");
        await phone.Back();
        await phone.WaitGone("== popup:");
    }

    [Fact]
    public async Task A_member_sends_a_message_through_contact_us()
    {
        var phone = app.Phone;
        await Member.ToHomeLoggedInAsync(app);
        await phone.Tap("Account");
        await phone.Tap("cog_icon");
        await phone.Tap("Contact us");
        await phone.WaitFor("Question about my rewards");
        // The form must show the member's e-mail before anything is typed.
        Assert.Contains(Member.Email, await phone.WaitFor("Demo Coffee Petone"));
        await phone.Type("Reason", "Question about my rewards");
        await phone.Type("Location", "Demo Coffee Petone");
        await phone.Type("Comment", "Where is my free coffee?");
        await phone.Tap("Send");

        await phone.WaitFor("Your message has been sent");
        // The API's output must log the message as "[contact] e-mail: comment"; the backslashes
        // escape the brackets and question mark for the regular expression.
        await app.Api.WaitForOutputAsync($@"\[contact\] {Member.Email}: Where is my free coffee\?");
        await phone.WaitFor("Nutritional information");
        await phone.Back();
        await phone.WaitGone("== popup:");
    }

    [Fact]
    public async Task A_member_opens_the_member_card_from_the_home_page()
    {
        var phone = app.Phone;
        await Member.ToHomeLoggedInAsync(app);
        var token = await app.Api.LogInAsync(Member.Mobile, Member.Password);
        // The card number is read from the API first, so the popup is matched against the value
        // the server holds.
        var cardNumber = (string)(await app.Api.CallAsync(HttpMethod.Get, "auth/member/currentUser", accessToken: token)).Body!["CardNumber"]!;
        await phone.Tap("Open card");

        var card = await phone.WaitFor("== popup: MemberCardPopup ==");
        Assert.Contains("Dana Tester", card);
        Assert.Contains(cardNumber, card);
        Assert.Contains("Scan at checkout", card);
        await phone.Tap("Close");
        await phone.WaitGone("MemberCardPopup");
    }

    [Fact]
    public async Task A_push_notification_is_shown_on_the_phone()
    {
        var phone = app.Phone;
        await Member.ToHomeLoggedInAsync(app);
        // The phone simulates an incoming push; the notification is looked for in the phone's log,
        // and the home page must still be showing.
        await phone.Do("""push {"title": "Your order is ready", "message": "Collect it at the counter."}""");

        await phone.WaitUntil("the notification", _ => phone.Log.Contains("[phone] notification \"Your order is ready\": Collect it at the counter."));
        Assert.Contains("== HomePage ==", phone.Screen);
    }

    [Fact]
    public async Task A_table_ordering_link_is_dropped_when_the_brand_has_no_table_ordering()
    {
        var phone = app.Phone;
        await Member.ToHomeLoggedInAsync(app);
        // SelmeTra asks the API for no TableOrdering feature, so the home page never takes table links.
        await phone.Do("link https://selmetra.example/table?locationNo=1&orderTypeId=2&tableNo=7");

        var screen = phone.Screen;
        Assert.Contains("== HomePage ==", screen);
        Assert.DoesNotContain("popup", screen);
    }
}
