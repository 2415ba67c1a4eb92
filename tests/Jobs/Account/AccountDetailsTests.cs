using Tests.Jobs.Harness;

namespace Tests.Jobs.Account;

public class AccountDetailsTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_changes_the_name_and_sets_the_birthday_in_the_account_details()
    {
        var phone = app.Phone;
        await Members.SignUpAsync(app.Api, "Dee", "215550003");
        await app.ToHomeAsync();
        await Members.LogInAsync(phone, "215550003");

        await Members.OpenAccountSettingsAsync(phone);
        await phone.Tap("My details");
        await phone.Type("First name", "Deborah");
        await phone.Type("Birthday", "1985-03-04");
        // The button is enabled only after the app has checked what was typed, so TapOnceEnabled
        // retries while it is disabled.
        await Members.TapOnceEnabled(phone, "Update details");

        await phone.WaitFor("Details successfully updated");
        await phone.WaitFor("Account settings");
        await phone.Back();
        // The profile shows the new first name together with the unchanged last name set by
        // SignUpAsync.
        await phone.WaitFor("Deborah Tester");
        var token = await app.Api.LogInAsync("dee@example.com", Members.Password);
        // Reads the member's record with a fresh API token, showing that the change reached the
        // backend and not just the screen.
        var (_, member) = await app.Api.CallAsync(HttpMethod.Get, "auth/member/currentUser", accessToken: token);
        Assert.Equal("Deborah", (string?)member!["MemberName"]);
        Assert.Equal(new DateTime(1985, 3, 4), (DateTime?)member["Birthday"]);
    }
}
