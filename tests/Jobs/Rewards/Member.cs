using System.Runtime.CompilerServices;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Rewards;

/// <summary>
/// A member signed up through the API (mobile and e-mail verified, as a finished sign-up leaves them)
/// and logged in through the app's log-in popup, once per app; later calls only go back to the home page.
/// </summary>
internal static class Member
{
    public const string Mobile = "211201200";
    public const string Password = "Passw0rd!";

    private static readonly ConditionalWeakTable<JobApp, string> AccessTokens = new();

    /// <summary>The member's access token, for reading what the backend stored.</summary>
    public static string AccessToken(JobApp app) => AccessTokens.TryGetValue(app, out var token) ? token : throw new InvalidOperationException("not logged in");

    /// <summary>From wherever the last job left the app (popups closed) to the home page, logged in as the member.</summary>
    public static async Task ToHomeAsync(JobApp app)
    {
        var phone = app.Phone;
        await BackHomeAsync(app);
        if (AccessTokens.TryGetValue(app, out _))
        {
            return;
        }

        AccessTokens.AddOrUpdate(app, await app.Api.SignUpAsync("rita@example.com", Mobile, Password, "Rita", "Rewards"));

        await phone.Tap("Account");
        await phone.Tap("Log in or sign up");
        await phone.Tap("Log in with mobile number");
        await phone.Type("Mobile Number", Mobile);
        await phone.Type("Password", Password);
        // The popup's tab is also named Log In: the button is the last one, enabled once the typed details are checked.
        await phone.TapLast("Log In");
        await phone.Tap("Home");
        await phone.WaitFor("Welcome back, Rita");
    }

    /// <summary>From the app's first start, or from wherever the last job left it (popups and dialogs closed), to the home page.</summary>
    public static async Task BackHomeAsync(JobApp app)
    {
        var phone = app.Phone;
        while (true)
        {
            var screen = await phone.WaitUntil("a page", s => s.Contains("== "));
            if (System.Text.RegularExpressions.Regex.Match(screen, "== (popup: .*|choose .*) ==") is { Success: true } top)
            {
                // Closes the popup or dialog on top, and waits until it has gone (a popup closes with an animation).
                await phone.Back();
                await phone.WaitGone(top.Value);
                continue;
            }

            if (!screen.Contains("tabs:"))
            {
                await app.ToHomeAsync();
            }

            break;
        }

        await phone.Tap("Home");
        await phone.WaitFor("== HomePage ==");
    }

    /// <summary>
    /// The order set-up as a user does it at any hour: pick up at the store offered, at the first
    /// time offered for later (when all stores are closed the app first asks to schedule).
    /// </summary>
    public static async Task PickUpLaterAsync(JobPhone phone)
    {
        if ((await phone.WaitUntil("the order set-up", s => s.Contains("Schedule for later") || s.Contains("How do you want"))).Contains("Schedule for later"))
        {
            await phone.Tap("Schedule for later");
        }

        await phone.Tap("Pick up");
        await phone.Tap("Continue");
        await phone.Tap("Confirm store");
        await phone.Tap("Order for later");
        await phone.Tap("Done");
        await phone.Tap("Start order");
    }
}
