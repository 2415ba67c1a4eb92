using System.Text.RegularExpressions;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Customisation;

/// <summary>Steps the customisation jobs share: from the home page to the menu of a pick-up order, and to the bag.</summary>
internal static partial class Ordering
{
    /// <summary>
    /// From the home page to the Order tab's menu. A first visit sets the order up: pick up at the
    /// store offered, for the first time it offers later (when every store is closed the app first
    /// offers to schedule for later; either way the order is for later, so the clock does not matter).
    /// </summary>
    public static async Task ToMenuAsync(JobApp app)
    {
        var phone = app.Phone;
        await ToHomeAsync(app);
        await phone.Do("tab 2");
        var screen = await phone.WaitUntil("the order set-up or the menu",
            s => s.Contains("Schedule for later") || s.Contains("How do you want") || (s.Contains("== OrderPage ==") && !s.Contains("-- under the popup")));
        if (!screen.Contains("popup: OrderConfigPopup"))
        {
            // A later visit shows the menu page last seen.
            if (screen.Contains("go_back_arrow_icon"))
            {
                await phone.Tap("go_back_arrow_icon");
            }

            await phone.WaitFor("Hot breakfast");
            return;
        }

        if (screen.Contains("Schedule for later"))
        {
            await phone.Tap("Schedule for later");
        }

        await phone.Tap("Pick up");
        await phone.Tap("Continue");
        await phone.Tap("Confirm store");
        await phone.Tap("Order for later");
        await phone.Tap("Done");
        await phone.Tap("Start order");
        await phone.WaitFor("Hot breakfast");
    }

    /// <summary>
    /// To the home page: from the app's first start (its introduction), or from where a test of the
    /// same app left it (popups closed with the back button, then the Home tab).
    /// </summary>
    public static async Task ToHomeAsync(JobApp app)
    {
        var phone = app.Phone;
        var screen = await phone.WaitUntil("the introduction or a page", s => s.Contains("light_cross") || s.Contains("tabs:"));
        if (screen.Contains("== SplashScreenPage"))
        {
            await app.ToHomeAsync();
            return;
        }

        for (var attempt = 0; attempt < 20 && phone.Screen.Contains("-- under the popup"); attempt++)
        {
            await phone.Back();
        }

        await phone.Do("tab 1");
        await phone.WaitFor("== HomePage ==");
    }

    /// <summary>Opens the bag (the Bag tab) and waits for its totals.</summary>
    public static async Task<string> ToBagAsync(JobPhone phone)
    {
        await phone.Do("tab 5");
        return await phone.WaitUntil("the bag's totals", screen => screen.Contains("popup: OrderSummaryPopup") && Regex.IsMatch(screen, @"Total\n\$\d"));
    }

    /// <summary>From the bag to checkout as a guest; waits for the order's lines and totals there.</summary>
    public static async Task<string> ToCheckoutAsGuestAsync(JobPhone phone)
    {
        await Checkout.CheckoutSteps.TapUntilAsync(phone, "Checkout", "Continue as guest");
        await phone.Tap("Continue as guest");
        return await phone.WaitUntil("the checkout's totals", screen => screen.Contains("Confirm & Pay") && Regex.IsMatch(screen, @"Subtotal \+ Tax\n\$\d"));
    }

    /// <summary>Closes the popup with its cross, which takes a tap only once the popup's opening animation has ended.</summary>
    public static async Task CloseAsync(JobPhone phone, string popup)
    {
        for (var attempt = 0; attempt < 50 && phone.Screen.Contains($"== popup: {popup} =="); attempt++)
        {
            await phone.Tap("light_cross");
            await Task.Delay(200);
        }

        await phone.WaitGone($"== popup: {popup} ==");
    }

    /// <summary>Taps the first element below the line that is the text (an option's add button under its name).</summary>
    public static async Task TapBelow(JobPhone phone, string text, int skip = 0)
    {
        var lines = (await phone.WaitUntil($"a line \"{text}\"", screen => screen.Split('\n').Any(line => line.Trim() == text))).Split('\n');
        var at = Array.FindIndex(lines, line => line.Trim() == text);
        var number = lines.Skip(at).SelectMany(line => Number().Matches(line)).Skip(skip).First().Groups[1].Value;
        await phone.Do($"tap {number}");
    }

    [GeneratedRegex(@"\[(\d+)\]")]
    private static partial Regex Number();
}
