using Tests.Jobs.Harness;

namespace Tests.Jobs.Account;

public class LogInOutTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_member_logs_in_with_the_mobile_number_and_logs_out_again()
    {
        var phone = app.Phone;
        await Members.SignUpAsync(app.Api, "Lou", "215550001");
        await app.ToHomeAsync();

        await Members.LogInAsync(phone, "215550001");
        Assert.Contains("9000", await phone.WaitFor("Lou Tester"));

        await phone.Tap("cog_icon");
        await phone.Tap("Log out");
        await phone.WaitFor("Are you sure you want to log out");
        await phone.Tap("Log out");
        var profile = await phone.WaitFor("Log in or sign up");
        Assert.DoesNotContain("Lou Tester", profile);
        await phone.Tap("Rewards");
        await phone.WaitFor("Log in or sign up");
    }
}
