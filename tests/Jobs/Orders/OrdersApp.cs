using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using PhoneHost;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Orders;

/// <summary>
/// A brand app against the API stand-in with the seed's data, but every store open all day, every
/// day, in the phone's own time zone: ordering for now works whatever the clock and the machine's zone.
/// </summary>
public abstract class OpenStoresApp : JobApp
{
    private string? _seed;

    protected override string[] ApiArguments => ["--seed", _seed ??= WriteSeed()];

    /// <summary>Changes a store's details in the class's copy of the seed.</summary>
    protected virtual void Adjust(JToken info)
    {
    }

    private bool _loggedIn;

    /// <summary>
    /// The first time: signs a member up with a validated mobile number (the app logs in by mobile
    /// number) and logs them in through the Account tab. Ends on the home page.
    /// </summary>
    public async Task MemberOnHomeAsync(string mobile = "211110001", string email = "pat@example.com", string password = "Passw0rd!")
    {
        if (_loggedIn)
        {
            // Popups a test left open are closed with the back button, each waited out as it closes
            // with an animation (a second press on a closing popup would reach the app's root).
            for (var i = 0; i < 4 && Regex.Match(await Phone.WaitUntil("the app settled", _ => true), "^== popup: .* ==$", RegexOptions.Multiline) is { Success: true } top; i++)
            {
                await Phone.Back();
                await Phone.WaitGone(top.Value);
            }

            await Phone.Tap("Home");
            await Phone.WaitFor("== HomePage ==");
            return;
        }

        await Api.SignUpAsync(email, mobile, password, "Pat", "Orders");
        await ToHomeAsync();
        await Phone.Tap("Account");
        await Phone.Tap("Log in or sign up");
        await Phone.Tap("Log in with mobile number");
        await Phone.Type("Mobile Number", mobile);
        await Phone.Type("Password", password);
        // The Log In button is the second "Log In" on the screen (the first is the popup's tab); it is
        // enabled once the typed details are checked.
        await Phone.TapLast("Log In");
        await Phone.WaitFor("== ProfilePage ==");
        await Phone.WaitFor("Pat Orders");
        _loggedIn = true;
        await Phone.Tap("Home");
        await Phone.WaitFor("Welcome back, Pat");
    }

    /// <summary>Places a pick-up order of a bacon roll at the first store (see <see cref="PayForBaconRollsAsync"/>).</summary>
    public async Task<string> PlaceOrderAsync(Func<Task>? atCheckout = null)
    {
        await StartPickUpOrderAsync();
        return await PayForBaconRollsAsync(1, atCheckout);
    }

    /// <summary>From the home page: starts an order for pick-up now at the first store.</summary>
    public async Task StartPickUpOrderAsync()
    {
        await Phone.Tap("Order");
        await Phone.Tap("Pick up");
        await Phone.Tap("Continue");
        await Phone.Tap("Confirm store");
        await Phone.Tap("Start order");
    }

    /// <summary>
    /// In a started order: puts bacon rolls in the bag and checks out (then runs atCheckout, if given),
    /// paying with a new card; ends on the home page. Answers the order's number.
    /// </summary>
    public async Task<string> PayForBaconRollsAsync(int count, Func<Task>? atCheckout = null)
    {
        await Phone.Tap("Hot breakfast");
        for (var i = 0; i < count; i++)
        {
            await Phone.Tap("Bacon Roll");
            await Phone.Tap("Add to order");
            await Phone.WaitGone("Add to order");
        }

        await Phone.Tap("Bag");
        // A tap on Checkout while the cart is still being recalculated is sometimes lost: tap again.
        for (var attempt = 1; ; attempt++)
        {
            await Phone.Tap("Checkout");
            var timeout = Phone.Timeout;
            Phone.Timeout = TimeSpan.FromSeconds(10);
            try
            {
                await Phone.WaitFor("Confirm & Pay");
                break;
            }
            catch (TimeoutException) when (attempt < 3)
            {
            }
            finally
            {
                Phone.Timeout = timeout;
            }
        }

        if (atCheckout is not null)
        {
            await atCheckout();
        }

        await Phone.Tap("Add payment method");
        await Phone.Tap("Add new card");
        await Phone.Type("Card number", "4111111111111111");
        await Phone.Type("Expiry", "12/49");
        await Phone.Type("CVV", "123");
        await Phone.Tap("Add card");
        await Phone.WaitFor("Visa X-1111");
        await Phone.Tap("Confirm & Pay");
        await Phone.WaitFor("Your order has been successfully placed");
        return (await Api.WaitForOutputAsync(@"\[orders\] order (\d+) paid")).Groups[1].Value;
    }

    private string WriteSeed()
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
            // Ordering does not stop before closing time (midnight) either.
            if (location["Info"]!["AvailablePickupTimes"] is JObject pickupTimes)
            {
                pickupTimes["OrderingTimeEndOffsetInMinutes"] = 0;
            }

            Adjust(location["Info"]!);
        }

        var path = Path.Combine(Path.GetTempPath(), $"solbelio-jobs-open-seed-{Guid.NewGuid():N}.json");
        File.WriteAllText(path, seed.ToString());
        AppDomain.CurrentDomain.ProcessExit += (_, _) => File.Delete(path);
        return path;
    }
}

public class OpenStoresSelmeTraApp : OpenStoresApp
{
    protected override Assembly AppAssembly => typeof(global::SelmeTra.Maui.MauiProgram).Assembly;

    protected override MauiApp CreateMauiApp() => new SelmeTraOnPhone().CreateMauiApp();
}

/// <summary>
/// As <see cref="OpenStoresSelmeTraApp"/>, with stores that take no time to prepare an order: an
/// order is ready for pick-up (finalised) as soon as it is paid.
/// </summary>
public sealed class InstantOrdersSelmeTraApp : OpenStoresSelmeTraApp
{
    protected override void Adjust(JToken info)
    {
        info["MinimumPickupTime"] = 0;
        info["OnlineOrderDefaultPreparationTimeInMinutes"] = 0;
    }
}
