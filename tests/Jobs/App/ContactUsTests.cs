using Tests.Jobs.Harness;

namespace Tests.Jobs.App;

public class ContactUsTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_visitor_sends_a_message_through_contact_us()
    {
        var phone = app.Phone;
        await app.ToHomeAsync();
        await phone.Tap("Account");
        await phone.Tap("Contact us");
        // The mobile number field shows "+64" as its choice, with "+61" as the only other option,
        // as the screen text lists them.
        Assert.Contains("+64  (choices: +64 | +61)", await phone.WaitFor("Demo Coffee Petone"));
        await phone.Type("Email", "visitor@example.com");
        await phone.Type("Mobile Number", "211234567");
        await phone.Type("Reason", "Question about my rewards");
        await phone.Type("Location", "Demo Coffee Petone");
        await phone.Type("Comment", "Do you open on Sundays?");
        await phone.Tap("Send");

        await phone.WaitFor("Your message has been sent");
        // The "?" and the dots are escaped so the regex matches the comment literally.
        await app.Api.WaitForOutputAsync(@"\[contact\] visitor@example\.com: Do you open on Sundays\?");
        // After sending, the app goes back to the profile page.
        await phone.WaitFor("== ProfilePage ==");
    }
}
