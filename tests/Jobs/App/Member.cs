using Tests.Jobs.Harness;

namespace Tests.Jobs.App;

/// <summary>A member signed up through the API (mobile and e-mail confirmed), logged in through the app.</summary>
public static class Member
{
    public const string Mobile = "211234700";
    public const string Email = "dana@example.com";
    public const string Password = "Passw0rd!";

    /// <summary>From the app's start to its home page with the member logged in (signed up and logged in once per app).</summary>
    public static async Task ToHomeLoggedInAsync(JobApp app)
    {
        var phone = app.Phone;
        if (!(await phone.WaitUntil("the app started", screen => screen.Contains("light_cross") || screen.Contains("tabs:"))).Contains("tabs:"))
        {
            await app.ToHomeAsync();
        }

        // Popups a job before left open (it stopped half way) are closed.
        for (var i = 0; i < 5 && phone.Screen.Contains("== popup:"); i++)
        {
            await phone.Back();
        }

        await phone.Tap("Account");
        if ((await phone.WaitUntil("the profile", screen => screen.Contains("Log in or sign up") || screen.Contains("Dana Tester"))).Contains("Log in or sign up"))
        {
            await app.Api.SignUpAsync(Email, Mobile, Password, "Dana", "Tester");
            await phone.Tap("Log in or sign up");
            await phone.Tap("Log in with mobile number");
            await phone.Type("Mobile Number", Mobile);
            await phone.Type("Password", Password);
            // The Enter key logs in (the tab above is named "Log In" too) once the number is found.
            for (var attempt = 0; !phone.Screen.Contains("Dana Tester") && attempt < 40; attempt++)
            {
                if (phone.Screen.Contains("LogInSignUpPopup"))
                {
                    await phone.Enter("Password");
                }

                await Task.Delay(250);
            }

            await phone.WaitFor("Dana Tester");
        }

        await phone.Tap("Home");
        await phone.WaitFor("== HomePage ==");
    }
}
