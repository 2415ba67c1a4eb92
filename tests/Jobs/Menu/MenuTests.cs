/*
 * Browses the menu through the UI. Each test returns home, places the phone in Wellington, and
 * lets ToMenuAsync start or resume a pick-up order. It then checks the store and category order,
 * the coffee prices and a product's popup.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Menu;

public class MenuTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_visitor_starts_a_pick_up_order_and_browses_the_menu()
    {
        await MenuSteps.ToHomeAsync(app);
        await app.Phone.Do(MenuSteps.InWellington);
        // ToMenuAsync answers the menu screen whether it started a new order at Lambton Quay or
        // found one already started.
        var menu = await MenuSteps.ToMenuAsync(app);
        MenuSteps.ShowsInOrder(menu, "Pick up at:", "Demo Coffee Lambton Quay", "Drinks", "Coffee", "Food", "Bakery", "Breakfast", "Hot breakfast");

        await app.Phone.Tap("Coffee");
        // Waiting for the list's last item, Coffee for two, means every item checked below is
        // already on the screen.
        var coffee = await app.Phone.WaitFor("Coffee for two");
        MenuSteps.ShowsInOrder(coffee, "Flat White", "$5.00", "Long Black", "$4.50", "Coffee for two", "$9.00");
    }

    [Fact]
    public async Task A_visitor_opens_a_products_details()
    {
        await MenuSteps.ToHomeAsync(app);
        await app.Phone.Do(MenuSteps.InWellington);
        await MenuSteps.ToMenuAsync(app);
        await app.Phone.Tap("Coffee");
        await app.Phone.Tap("Flat White");

        // The description text appears only in the product popup, so waiting for it shows the
        // popup has opened.
        var product = await app.Phone.WaitFor("Double shot with silky milk");
        MenuSteps.ShowsInOrder(product, "ProductPopup", "Flat White", "500 kj", "Choose your size", "Regular", "Milk", "Extras", "Add to order", "$5.00");
    }
}
