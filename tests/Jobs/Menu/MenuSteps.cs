using System.Text.RegularExpressions;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Menu;

/// <summary>Steps the menu group's jobs share, done through the UI as a user does them.</summary>
public static class MenuSteps
{
    /// <summary>Asserts that the screen shows the texts in this order (the whole screen is told when not).</summary>
    public static void ShowsInOrder(string screen, params string[] texts)
    {
        var at = 0;
        foreach (var text in texts)
        {
            var found = screen.IndexOf(text, at, StringComparison.Ordinal);
            Assert.True(found >= 0, $"\"{text}\" not found (in this order) on the screen:\n{screen}");
            at = found + text.Length;
        }
    }

    /// <summary>The phone stands on Lambton Quay, Wellington, near the seed's stores.</summary>
    public const string InWellington = "location -41.285 174.776";

    /// <summary>
    /// To the home page: on the app's first start through the introduction, later by closing what
    /// is open (dialogs, popups) and choosing the Home tab.
    /// </summary>
    public static async Task ToHomeAsync(JobApp app)
    {
        var phone = app.Phone;
        var screen = await phone.WaitUntil("a page", s => s.Contains("light_cross") || s.Contains("tabs:") || s.Contains("-- under the"));
        if (!screen.Contains("tabs:") && !screen.Contains("-- under the"))
        {
            await app.ToHomeAsync();
            return;
        }

        for (var i = 0; i < 5 && (screen.Contains("-- under the") || screen.Contains("go_back_arrow_icon")); i++)
        {
            await phone.Back();
            screen = phone.Screen;
        }

        await phone.Tap("Home");
        await phone.WaitFor("== HomePage ==");
    }

    /// <summary>
    /// From the home page to the store list of the Account tab (Store Locations).
    /// </summary>
    public static async Task<string> OpenStoresAsync(JobApp app)
    {
        await app.Phone.Tap("Account");
        await app.Phone.Tap("Store Locations");
        return await app.Phone.WaitFor("Find a store");
    }

    /// <summary>In the order configuration: Change store, then the store found by its name.</summary>
    public static async Task ChooseStoreAsync(JobApp app, string name)
    {
        await app.Phone.Tap("Change store");
        await OrderHereAsync(app, name);
        await app.Phone.WaitFor("Confirm store");
    }

    /// <summary>In the store list: a search for the store's name, Order here.</summary>
    public static async Task OrderHereAsync(JobApp app, string name)
    {
        await app.Phone.Tap("image magnifier");
        await app.Phone.Type("Suburb, postcode or city", name);
        await app.Phone.WaitUntil($"only the store {name}", screen => screen.Contains(name) && Regex.Matches(screen, "Order here").Count == 1);
        await app.Phone.Tap("Order here");
    }

    /// <summary>
    /// From the home page, starts a pick-up order for later at Lambton Quay (chosen by its name in
    /// the store search), or goes to the menu of the order already started. Whether the stores
    /// are open at this hour decides only whether the order type is asked for at once or after
    /// "Schedule for later"; the order is always scheduled, for the first time offered.
    /// </summary>
    public static async Task<string> ToMenuAsync(JobApp app)
    {
        var phone = app.Phone;
        await phone.Tap("Order");
        var screen = await phone.WaitUntil("the menu or the order configuration",
            s => s.Contains("Schedule for later") || s.Contains("How do you want") || s.Contains("Hot breakfast"));
        if (screen.Contains("Hot breakfast"))
        {
            return screen;
        }

        await PickUpAsync(app, screen);
        await ChooseStoreAsync(app, "Lambton");
        return await ForLaterAsync(app);
    }

    /// <summary>
    /// In the order configuration's first step: Schedule for later where all stores are closed at
    /// this hour, then Pick up and Continue (to the store step).
    /// </summary>
    public static async Task PickUpAsync(JobApp app, string screen)
    {
        if (screen.Contains("Schedule for later"))
        {
            await app.Phone.Tap("Schedule for later");
        }

        await app.Phone.Tap("Pick up");
        await app.Phone.Tap("Continue");
        await app.Phone.WaitFor("Confirm store");
    }

    /// <summary>In the order configuration's store step: Confirm store, the first time offered for later, Start order; answers the menu.</summary>
    public static async Task<string> ForLaterAsync(JobApp app)
    {
        await app.Phone.Tap("Confirm store");
        await app.Phone.Tap("Order for later");
        await app.Phone.Tap("Done");
        await app.Phone.Tap("Start order");
        return await app.Phone.WaitFor("Hot breakfast");
    }
}
