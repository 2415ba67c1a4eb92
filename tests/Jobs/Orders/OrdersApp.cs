using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using PhoneHost;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Orders;

/// <summary>
/// SelmeTra against the API stand-in with the seed's data, but every store open all day, every day,
/// in the phone's own time zone: ordering for now works whatever the clock and the machine's zone.
/// </summary>
public sealed class OpenStoresSelmeTraApp : JobApp
{
    private static readonly Lazy<string> OpenSeed = new(WriteOpenSeed);

    protected override Assembly AppAssembly => typeof(global::SelmeTra.Maui.MauiProgram).Assembly;

    protected override MauiApp CreateMauiApp() => new SelmeTraOnPhone().CreateMauiApp();

    protected override string[] ApiArguments => ["--seed", OpenSeed.Value];

    private bool _loggedIn;

    /// <summary>
    /// The first time: signs a member up with a validated mobile number (the app logs in by mobile
    /// number) and logs them in through the Account tab. Ends on the home page.
    /// </summary>
    public async Task MemberOnHomeAsync(string mobile = "211110001", string email = "pat@example.com", string password = "Passw0rd!")
    {
        if (_loggedIn)
        {
            await Phone.Tap("Home");
            await Phone.WaitFor("== HomePage ==");
            return;
        }

        var (status, body) = await Api.CallAsync(HttpMethod.Post, "auth/member/signup", new
        {
            Email = email,
            MobilePhone = mobile,
            Password = password,
            MemberName = "Pat",
            MemberSurname = "Orders",
            IsTermsAndConditionsAccepted = true,
            IsPrivacyPolicyAccepted = true,
            IsEmailValidated = true,
            IsMobileValidated = true
        });
        Assert.True(status == HttpStatusCode.Created, $"sign-up of {mobile}: {(int)status} {body}");
        await ToHomeAsync();
        await Phone.Tap("Account");
        await Phone.Tap("Log in or sign up");
        await Phone.Tap("Log in with mobile number");
        await Phone.Type("Mobile Number", mobile);
        await Phone.Type("Password", password);
        // The Log In button is the second "Log In" on the screen (the first is the popup's tab).
        var logIn = Regex.Matches(await Phone.WaitFor("Forgot password?"), @"\[(\d+)\] > Log In").Last().Groups[1].Value;
        await Phone.Do($"tap {logIn}");
        await Phone.WaitFor("== ProfilePage ==");
        await Phone.WaitFor("Pat Orders");
        _loggedIn = true;
        await Phone.Tap("Home");
        await Phone.WaitFor("Welcome back, Pat");
    }

    private static string WriteOpenSeed()
    {
        var root = new DirectoryInfo(AppContext.BaseDirectory);
        while (root is not null && !File.Exists(Path.Combine(root.FullName, "SolbeLio.slnx")))
        {
            root = root.Parent;
        }

        var seed = JObject.Parse(File.ReadAllText(Path.Combine(root!.FullName, "stubs", "ApiServer", "seed.json")));
        foreach (var location in seed["Locations"]!)
        {
            location["Hours"] = JArray.FromObject(new[]
            {
                new { Days = Enum.GetNames<DayOfWeek>(), Open = "00:00", Close = "1.00:00:00" }
            });
            location["Info"]!["TimeZoneId"] = TimeZoneInfo.Local.Id;
        }

        var path = Path.Combine(Path.GetTempPath(), $"solbelio-jobs-open-seed-{Guid.NewGuid():N}.json");
        File.WriteAllText(path, seed.ToString());
        return path;
    }
}
