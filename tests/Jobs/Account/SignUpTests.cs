using System.Net;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Account;

public class SignUpTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_visitor_signs_up_with_a_verified_mobile_number_and_becomes_a_member()
    {
        var phone = app.Phone;
        await app.ToHomeAsync();
        await phone.Tap("Account");
        await phone.Tap("Log in or sign up");
        await phone.Tap("Sign Up");
        await phone.Tap("Sign up with mobile number");
        await phone.Type("First name", "Sam");
        await phone.Type("Last name", "Tester");
        await phone.Type("Birthday", "1990-05-17");
        await phone.Type("Mobile Number", "211234567");
        await phone.Tap("Verify");
        // Group 1 captures the digits of the code from the printed message.
        var code = (await app.Api.WaitForOutputAsync(@"to 211234567: your verification code is (\d+)")).Groups[1].Value;
        await phone.Type("Verification code", code);
        // The code field disappears once the app has accepted the code.
        await phone.WaitGone("Verification code");
        await phone.Type("Email", "sam@example.com");
        await phone.Type("Password", "Passw0rd!");
        await phone.Check("I accept the Terms of Use");
        await phone.Tap("Create account");

        Assert.Contains("sam@example.com", await phone.WaitFor("Registration successful"));
        await phone.Tap("Resend e-mail");
        // (?s) lets .* span line breaks, so the pattern needs two confirmation e-mails, one from
        // the sign-up and one from the resend.
        await app.Api.WaitForOutputAsync(@"(?s)to sam@example\.com: please confirm.*to sam@example\.com: please confirm");
        await phone.Tap("X");
        await phone.Tap("Home");
        // The home page keeps this banner while the address is unconfirmed.
        await phone.WaitFor("Confirm your e-mail address");

        // The member opens the link of the confirmation e-mail, then refreshes the home page.
        var link = (await app.Api.WaitForOutputAsync(@"to sam@example\.com: please confirm .*: (\S+)")).Groups[1].Value;
        // Opening the link must answer 200 OK.
        Assert.Equal(HttpStatusCode.OK, (await app.Api.CallAsync(HttpMethod.Get, link)).Status);
        // The app does not notice the confirmation until the home page is refreshed.
        await phone.Tap("pull to refresh");
        await phone.WaitGone("Confirm your e-mail address");
        await phone.Tap("Account");
        Assert.Contains("== ProfilePage ==", await phone.WaitFor("Sam Tester"));
        Assert.NotNull(await app.Api.LogInAsync("sam@example.com", "Passw0rd!"));
    }
}
