/*
 * Starts a password reset from the mobile login form, then checks the on-screen message, the reset
 * e-mail in the API output and the support link.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Account;

public class ForgotPasswordTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_who_forgot_the_password_gets_a_reset_e_mail_and_can_contact_support()
    {
        var phone = app.Phone;
        await Members.SignUpAsync(app.Api, "Fran", "215550002");
        await app.ToHomeAsync();

        await phone.Tap("Account");
        await phone.Tap("Log in or sign up");
        await phone.Tap("Log in with mobile number");
        await phone.Tap("Forgot password?");
        await phone.Type("Email", "fran@example.com");
        await Members.TapOnceEnabled(phone, "Reset password");

        // WaitFor returns the screen text, which must name the address the e-mail went to.
        Assert.Contains("fran@example.com", await phone.WaitFor("Password reset e-mail sent"));
        // The dot is escaped so the regex matches the address literally.
        await app.Api.WaitForOutputAsync(@"to fran@example\.com: a link to reset the password");
        await phone.Tap("Contact support");
        // The phone log records every URL the app opens.
        Assert.Contains("opens https://dessertbrand.example/contact-us/", phone.Log);
        await phone.Tap("OK");
        await phone.WaitGone("Password reset e-mail sent");
    }
}
