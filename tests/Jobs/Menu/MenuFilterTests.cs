/*
 * Checks the menu's vegetarian filter through the UI: from the home page with the phone in
 * Wellington, the test opens the menu, picks the filter, then checks which sections and coffee
 * items remain.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Menu;

public class MenuFilterTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_visitor_shows_only_the_vegetarian_items_of_the_menu()
    {
        // The class's tests share one fixture app, so each test first returns home from wherever
        // the previous one left it.
        await MenuSteps.ToHomeAsync(app);
        await app.Phone.Do(MenuSteps.InWellington);
        await MenuSteps.ToMenuAsync(app);
        await app.Phone.Tap("order_page_unselected_filter_icon");
        await app.Phone.Tap("Vegetarian");

        // The bacon roll and the breakfast combo carry no vegetarian tag: their section goes.
        MenuSteps.ShowsInOrder(await app.Phone.WaitUntil("the vegetarian menu", screen => screen.Contains("Bakery") && !screen.Contains("Hot breakfast")), "Drinks", "Coffee", "Food", "Bakery");
        await app.Phone.Tap("Coffee");
        var coffee = await app.Phone.WaitFor("Long Black");
        // The V and DF tags come before the name and price, and the two coffees without those tags
        // must be gone.
        MenuSteps.ShowsInOrder(coffee, "V", "DF", "Long Black", "$4.50");
        Assert.DoesNotContain("Flat White", coffee);
        Assert.DoesNotContain("Coffee for two", coffee);
    }
}
