/*
 * Goes through the first-start introduction with Continue, Skip and Done, then checks the home
 * page content.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Account;

public class StartTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_first_start_shows_the_introduction_pages_then_the_home_page()
    {
        var phone = app.Phone;
        await phone.Tap("Continue");
        await phone.WaitFor("Every dollar earns points towards free coffee.");
        await phone.Tap("Skip");
        await phone.Tap("Done");

        var home = await phone.WaitFor("== HomePage ==");
        Assert.Contains("Breakfast combo", home);
        // The home page text must contain "[4] Account" exactly as written.
        Assert.Contains("[4] Account", home);
    }
}
