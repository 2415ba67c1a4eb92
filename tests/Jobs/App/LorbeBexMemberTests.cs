/*
 * Checks, against the LorbeBex app, that a logged-in member who switches on the marketing opt-in
 * under the settings' Permissions entry has it saved by the API.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.App;

/// <summary>LorbeBex names its permissions entry differently; the rest of the job is SelmeTra's.</summary>
public class LorbeBexMemberTests(LorbeBexApp app) : IClassFixture<LorbeBexApp>
{
    [Fact]
    public async Task A_member_opts_in_to_marketing_in_permissions()
    {
        var phone = app.Phone;
        await Member.ToHomeLoggedInAsync(app);
        await phone.Tap("Account");
        await phone.Tap("cog_icon");
        await phone.Tap("Permissions");
        // The switch must read off before the tap, so that the "Switch on" awaited afterwards
        // shows this test's own change.
        Assert.Contains("Switch off", await phone.WaitFor("Marketing opt in"));
        await phone.Check("Marketing opt in");
        await phone.WaitFor("Switch on");

        // A separate API login reads the saved flag, so the result does not rest on what the app
        // shows.
        var token = await app.Api.LogInAsync(Member.Mobile, Member.Password);
        Assert.True((bool)(await app.Api.CallAsync(HttpMethod.Get, "auth/member/currentUser", accessToken: token)).Body!["ReceivePromoAllowed"]!);
    }
}
