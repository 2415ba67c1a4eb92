using Tests.Jobs.Harness;

namespace Tests.Jobs.Account;

/// <summary>A member for the account jobs: signed up through the API with a verified mobile and e-mail, logged in through the app.</summary>
public static class Members
{
    public const string Password = "Passw0rd!";

    public static async Task SignUpAsync(ApiStandIn api, string firstName, string mobile, bool emailConfirmed = true)
    {
        await api.SignUpAsync($"{firstName.ToLowerInvariant()}@example.com", mobile, Password, firstName, "Tester", emailConfirmed);
    }

    /// <summary>From the home page: logs in with the mobile number on the Account tab; answers the profile page.</summary>
    public static async Task<string> LogInAsync(JobPhone phone, string mobile, string password = Password)
    {
        await phone.Tap("Account");
        await phone.Tap("Log in or sign up");
        await phone.Tap("Log in with mobile number");
        await phone.Type("Mobile Number", mobile);
        await SubmitLogInAsync(phone, password, screen => !screen.Contains("LogInSignUpPopup"));
        return await phone.WaitFor("== ProfilePage ==");
    }

    /// <summary>
    /// Types the password on the login form and presses the keyboard's Enter until the screen shows
    /// the outcome. The app looks the number up half a second after the typing stops; until it is
    /// found, Enter (like the Log In button) does nothing.
    /// </summary>
    public static async Task<string> SubmitLogInAsync(JobPhone phone, string password, Func<string, bool> outcome)
    {
        await phone.Type("Password", password);
        for (var attempt = 0; ; attempt++)
        {
            var screen = phone.Screen;
            if (outcome(screen))
            {
                return screen;
            }

            Assert.True(attempt < 50, "the login did not go through:\n" + screen);
            await phone.Enter("Password");
            await Task.Delay(200);
        }
    }

    /// <summary>From the home page: the logged-in member's account settings.</summary>
    public static async Task OpenAccountSettingsAsync(JobPhone phone)
    {
        await phone.Tap("Account");
        await phone.Tap("cog_icon");
        await phone.WaitFor("Account settings");
    }

    /// <summary>Taps a button that the app enables once it has checked what was typed (after a short pause in the typing).</summary>
    public static async Task TapOnceEnabled(JobPhone phone, string text)
    {
        for (var attempt = 0; ; attempt++)
        {
            try
            {
                await phone.Tap(text);
                return;
            }
            catch (InvalidOperationException e) when (e.Message.Contains("that is disabled") && attempt < 50)
            {
                await Task.Delay(200);
            }
        }
    }
}
