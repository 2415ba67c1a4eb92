/*
 * Drives the SelmeTra app through a store change while a Long Black is in the bag. Once the
 * change-location warning is accepted and Cuba Street is chosen, the opened bag must no longer
 * list the coffee.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Menu;

public class ChangeStoreTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_visitor_with_a_coffee_in_the_bag_changes_the_store_and_the_bag_is_cleared()
    {
        var phone = app.Phone;
        await MenuSteps.ToHomeAsync(app);
        await phone.Do(MenuSteps.InWellington);
        await MenuSteps.ToMenuAsync(app);
        await phone.Tap("Coffee");
        await phone.Tap("Long Black");
        await phone.Tap("Add to order");
        await phone.Tap("go_back_arrow_icon");

        // Tapping the current store's name, after leaving the menu by its back arrow, brings up
        // the change-location warning.
        await phone.Tap("Demo Coffee Lambton Quay");
        MenuSteps.ShowsInOrder(await phone.WaitFor("ChangeStorePopup"), "Do you want to change your location?", "Changing location will clear the cart", "Cancel", "Choose location");
        await phone.Tap("Choose location");
        // The order configuration opens again on the store of the order type chosen before.
        MenuSteps.ShowsInOrder(await phone.WaitFor("Change store"), "Pick up", "Demo Coffee Lambton Quay");
        await MenuSteps.ChooseStoreAsync(app, "Cuba");
        MenuSteps.ShowsInOrder(await MenuSteps.ForLaterAsync(app), "Pick up at:", "Demo Coffee Cuba Street", "Drinks");
        await phone.Tap("Bag");
        // The bag opens as a popup. Waiting for it means Screen is read only once the bag is shown
        // and the app has settled.
        await phone.WaitFor("popup");
        Assert.DoesNotContain("Long Black", phone.Screen);
    }
}
