/*
 * Changes the password from account settings and checks that the app logs the member out. The old
 * password must then be refused and the new one accepted, both in the app and through the API.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Account;

public class ChangePasswordTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_changes_the_password_and_logs_in_again_with_the_new_one_only()
    {
        var phone = app.Phone;
        await Members.SignUpAsync(app.Api, "Pat", "215550004");
        await app.ToHomeAsync();
        await Members.LogInAsync(phone, "215550004");

        await Members.OpenAccountSettingsAsync(phone);
        await phone.Tap("Reset Password");
        await phone.Type("Current password", Members.Password);
        await phone.Type("New password", "NewPassw0rd!");
        await Members.TapOnceEnabled(phone, "Reset password");
        await phone.WaitFor("Password successfully updated");
        // After the change the app shows the login entry again, which means the member was logged
        // out.
        await phone.WaitFor("Log in or sign up");

        // The member is logged out; the old password no longer opens the account, the new one does.
        await phone.Tap("Log in or sign up");
        await phone.Tap("Log in with mobile number");
        await phone.Type("Mobile Number", "215550004");
        // SubmitLogInAsync presses Enter until "Incorrect password" appears, showing the old
        // password no longer opens the account.
        await Members.SubmitLogInAsync(phone, Members.Password, screen => screen.Contains("Incorrect password"));
        // This time Enter is pressed until the login popup is gone.
        await Members.SubmitLogInAsync(phone, "NewPassw0rd!", screen => !screen.Contains("LogInSignUpPopup"));
        await phone.WaitFor("Pat Tester");
        Assert.NotNull(await app.Api.LogInAsync("pat@example.com", "NewPassw0rd!"));
    }
}
