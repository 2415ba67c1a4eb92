using System.Net;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Account;

public class UpdateEmailTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_updates_the_e_mail_confirms_the_new_address_and_logs_in_again()
    {
        var phone = app.Phone;
        await Members.SignUpAsync(app.Api, "Em", "215550005");
        await app.ToHomeAsync();
        await Members.LogInAsync(phone, "215550005");

        await Members.OpenAccountSettingsAsync(phone);
        await phone.Tap("My details");
        await phone.Type("Email", "em.new@example.com");
        await Members.TapOnceEnabled(phone, "Update details");
        await phone.WaitFor("Details successfully updated");

        // A new address has to be confirmed: the member is logged out and gets the link there.
        await phone.WaitFor("Log in or sign up");
        var link = (await app.Api.WaitForOutputAsync(@"to em\.new@example\.com: please confirm .*: (\S+)")).Groups[1].Value;
        Assert.Equal(HttpStatusCode.OK, (await app.Api.CallAsync(HttpMethod.Get, link)).Status);
        await phone.Tap("Home");
        await Members.LogInAsync(phone, "215550005");
        await Members.OpenAccountSettingsAsync(phone);
        await phone.Tap("My details");
        await phone.WaitFor("em.new@example.com");
        Assert.NotNull(await app.Api.LogInAsync("em.new@example.com", Members.Password));
    }
}
