/*
 * Deletes the account from account settings, confirms it in the dialog and checks that the app is
 * logged out and the API refuses the old credentials.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Account;

public class DeleteAccountTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_deletes_the_account_and_is_logged_out()
    {
        var phone = app.Phone;
        await Members.SignUpAsync(app.Api, "Del", "215550006");
        await app.ToHomeAsync();
        await Members.LogInAsync(phone, "215550006");

        await Members.OpenAccountSettingsAsync(phone);
        await phone.Tap("Delete account");
        await phone.WaitFor("Are you sure you want to delete your account?");
        // The confirmation dialog uses the same button text as the menu entry, so this second tap
        // confirms the deletion.
        await phone.Tap("Delete account");
        await phone.WaitFor("Your account has been deleted");
        await phone.Tap("Close");

        await phone.WaitFor("Log in or sign up");
        Assert.Null(await app.Api.LogInAsync("del@example.com", Members.Password));
        Assert.DoesNotContain("unhandled exception", phone.Log);
    }
}
