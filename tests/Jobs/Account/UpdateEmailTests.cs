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
        // The button is enabled only after the new address has been checked.
        await Members.TapOnceEnabled(phone, "Update details");
        await phone.WaitFor("Details successfully updated");

        // A new address has to be confirmed: the member is logged out and gets the link there.
        await phone.WaitFor("Log in or sign up");
        // Group 1 captures the link, the text with no spaces after the last ": ".
        var link = (await app.Api.WaitForOutputAsync(@"to em\.new@example\.com: please confirm .*: (\S+)")).Groups[1].Value;
        Assert.Equal(HttpStatusCode.OK, (await app.Api.CallAsync(HttpMethod.Get, link)).Status);
        await phone.Tap("Home");
        // The member logs in again with the mobile number, which did not change.
        await Members.LogInAsync(phone, "215550005");
        await Members.OpenAccountSettingsAsync(phone);
        await phone.Tap("My details");
        // The details form now shows the new address.
        await phone.WaitFor("em.new@example.com");
        Assert.NotNull(await app.Api.LogInAsync("em.new@example.com", Members.Password));
        // No unhandled exception may appear in the phone log during the whole flow.
        Assert.DoesNotContain("unhandled exception", phone.Log);
    }
}

/// <summary>
/// The member is signed up with emailConfirmed false, so the app treats the address as still
/// unconfirmed.
/// </summary>
public class UnconfirmedEmailTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_with_an_unconfirmed_e_mail_changes_it_from_the_home_page()
    {
        var phone = app.Phone;
        await Members.SignUpAsync(app.Api, "Una", "215550007", emailConfirmed: false);
        await app.ToHomeAsync();
        await phone.Tap("Account");
        await phone.Tap("Log in or sign up");
        await phone.Tap("Log in with mobile number");
        await phone.Type("Mobile Number", "215550007");
        // The outcome is the home page rather than the profile page that Members.LogInAsync waits
        // for, because that is where the app goes after this login.
        await Members.SubmitLogInAsync(phone, Members.Password, screen => screen.Contains("== HomePage =="));

        Assert.Contains("We sent a confirmation link to una@example.com", await phone.WaitFor("Confirm your e-mail address"));
        await phone.Tap("Change e-mail address");
        await phone.WaitFor("Change email");
        await phone.Type("Email", "una.new@example.com");
        // "Resend email" is enabled only after the new address has been checked.
        await Members.TapOnceEnabled(phone, "Resend email");
        await phone.WaitFor("A verification email has been sent to the new email address");
        // The banner now names the new address.
        await phone.WaitFor("We sent a confirmation link to una.new@example.com");

        var link = (await app.Api.WaitForOutputAsync(@"to una\.new@example\.com: please confirm .*: (\S+)")).Groups[1].Value;
        await app.Api.CallAsync(HttpMethod.Get, link);
        // A refresh is needed before the app notices the confirmation.
        await phone.Tap("pull to refresh");
        await phone.WaitGone("Confirm your e-mail address");
        Assert.NotNull(await app.Api.LogInAsync("una.new@example.com", Members.Password));
    }
}
