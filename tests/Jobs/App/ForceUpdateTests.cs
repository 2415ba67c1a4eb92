/*
 * A fixture sets up an app whose version is below the backend's minimum and a store that offers a
 * newer version. The test checks that the forced-update popup appears on first start, opens the
 * store page and stays open after Back.
 */
using System.Reflection;
using PhoneHost;
using Tests.Jobs.Harness;

namespace Tests.Jobs.App;

/// <summary>
/// SelmeTra 1.0.0 where the backend asks Android apps for at least 2.0.0 and the store offers 2.0.0.
/// </summary>
public sealed class OutdatedSelmeTraApp : JobApp, IAsyncLifetime
{
    /// <summary>
    /// Environment variables are process-wide, so DisposeAsync clears this one again.
    /// </summary>
    public OutdatedSelmeTraApp() => Environment.SetEnvironmentVariable(AndroidServices.PlatformStoreService.LatestVersionVariable, "2.0.0");

    protected override Assembly AppAssembly => typeof(global::SelmeTra.Maui.MauiProgram).Assembly;

    protected override string SeedChanges => """{"LoyaltyApp": {"MinimumDroidVersion": "2.0.0"}}""";

    protected override MauiApp CreateMauiApp() => new SelmeTraOnPhone().CreateMauiApp();

    /// <summary>
    /// "new" hides the base method, but the class lists IAsyncLifetime itself, so calls made
    /// through the interface reach this method. It clears the variable, then lets the base dispose.
    /// </summary>
    public new Task DisposeAsync()
    {
        Environment.SetEnvironmentVariable(AndroidServices.PlatformStoreService.LatestVersionVariable, null);
        return base.DisposeAsync();
    }
}

public class ForceUpdateTests(OutdatedSelmeTraApp app) : IClassFixture<OutdatedSelmeTraApp>
{
    [Fact]
    public async Task An_outdated_app_asks_for_the_update_on_its_first_start_and_opens_its_store_page()
    {
        var phone = app.Phone;
        await phone.WaitFor("Update Required");
        await phone.Tap("Go to update");
        // Polls until the phone log shows the Play Store page for the app's package being opened.
        await phone.WaitUntil("the store page", _ => phone.Log.Contains("[phone] opens https://play.google.com/store/apps/details?id=selmetra.maui"));

        // The popup cannot be closed: the user has to update.
        await phone.Back();
        // Back leaves the app on the popup, so the screen still shows it.
        Assert.Contains("== popup: ForceUpdatePopup ==", phone.Screen);
    }
}
