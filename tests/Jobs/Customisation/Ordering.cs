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
        await app.ToHomeAsync();
        await phone.Do("tab 2");
        var screen = await phone.WaitUntil("the order set-up or the menu",
            s => s.Contains("Schedule for later") || s.Contains("How do you want") || s.Contains("Hot breakfast"));
        if (!screen.Contains("popup: OrderConfigPopup"))
        {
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

    /// <summary>Opens the bag (the Bag tab) and waits for its totals.</summary>
    public static async Task<string> ToBagAsync(JobPhone phone)
    {
        await phone.Do("tab 5");
        return await phone.WaitUntil("the bag's totals", screen => screen.Contains("popup: OrderSummaryPopup") && Regex.IsMatch(screen, @"Total\n\$\d"));
    }

    /// <summary>Taps the first element at or below the line showing the text (an option's add button beside its name).</summary>
    public static async Task TapBelow(JobPhone phone, string text, int skip = 0)
    {
        var lines = (await phone.WaitFor(text)).Split('\n');
        var at = Array.FindIndex(lines, line => line.Contains(text, StringComparison.OrdinalIgnoreCase));
        var number = lines.Skip(at).SelectMany(line => Number().Matches(line)).Skip(skip).First().Groups[1].Value;
        await phone.Do($"tap {number}");
    }

    [GeneratedRegex(@"\[(\d+)\]")]
    private static partial Regex Number();
}
