/*
 * Logs a member in with the mobile number on two apps, SelmeTra and LorbeBex, then logs out. Each
 * test checks that the member's name is gone from the screen afterwards.
 */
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
        // The profile screen returned by WaitFor must also contain "9000".
        Assert.Contains("9000", await phone.WaitFor("Lou Tester"));

        // "Log out" is tapped twice: first the menu entry, then the confirmation button.
        await phone.Tap("cog_icon");
        await phone.Tap("Log out");
        await phone.WaitFor("Are you sure you want to log out");
        await phone.Tap("Log out");
        var profile = await phone.WaitFor("Log in or sign up");
        Assert.DoesNotContain("Lou Tester", profile);
        // The Rewards tab also asks for a login once the member is logged out.
        await phone.Tap("Rewards");
        await phone.WaitFor("Log in or sign up");
    }
}

/// <summary>
/// The LorbeBex fixture starts another app on the same harness. Its logged-in page is recognised by
/// the empty order history text, and its logged-out page by the sign-up offer.
/// </summary>
public class LorbeBexLogInOutTests(LorbeBexApp app) : IClassFixture<LorbeBexApp>
{
    [Fact]
    public async Task A_LorbeBex_member_logs_in_and_out()
    {
        var phone = app.Phone;
        await Members.SignUpAsync(app.Api, "Lex", "215550008");
        await app.ToHomeAsync();

        await Members.LogInAsync(phone, "215550008");
        Assert.Contains("Lex Tester", await phone.WaitFor("Looks like you don't have any past orders yet."));
        await phone.Tap("cog_icon");
        await phone.Tap("Log out");
        await phone.WaitFor("Are you sure you want to log out");
        await phone.Tap("Log out");
        Assert.DoesNotContain("Lex Tester", await phone.WaitFor("Sign up to receive exclusive deals"));
    }
}
