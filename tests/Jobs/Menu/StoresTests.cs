/*
 * Exercises the Account tab's store list through the UI. Each test returns home and sets the
 * Wellington location before OpenStoresAsync opens the list. The tests then check the distance
 * ordering, the search by suburb and postcode, a store's details and call button, and ordering
 * from a listed store.
 */
using Tests.Jobs.Harness;

namespace Tests.Jobs.Menu;

public class StoresTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    [Fact]
    public async Task A_visitor_in_Wellington_sees_the_stores_nearest_first()
    {
        await MenuSteps.ToHomeAsync(app);
        await app.Phone.Do(MenuSteps.InWellington);
        await MenuSteps.OpenStoresAsync(app);

        var stores = await app.Phone.WaitFor("Demo Coffee Petone");
        // Distances rise from 0.4 km to 1.1 km to 10.9 km, and the not-taking-orders note must
        // follow Petone.
        MenuSteps.ShowsInOrder(stores, "Demo Coffee Lambton Quay", "0.4 km away", "Demo Coffee Cuba Street", "1.1 km away", "Demo Coffee Petone", "10.9 km away", "Currently not taking online orders");
    }

    [Fact]
    public async Task A_visitor_searches_the_stores_by_suburb_and_by_postcode()
    {
        await MenuSteps.ToHomeAsync(app);
        await app.Phone.Do(MenuSteps.InWellington);
        await MenuSteps.OpenStoresAsync(app);
        await app.Phone.Tap("image magnifier");

        await app.Phone.Type("Suburb, postcode or city", "te aro");
        // The list is already full before the search runs, so the wait lasts until Lambton Quay
        // has dropped out, not merely until Cuba Street appears.
        var found = await app.Phone.WaitUntil("the stores found", screen => screen.Contains("Demo Coffee Cuba Street") && !screen.Contains("Lambton Quay"));
        Assert.DoesNotContain("Petone", found);

        // Typing into the same field replaces the suburb, and this postcode must bring back both
        // city stores but not Petone.
        await app.Phone.Type("Suburb, postcode or city", "6011");
        found = await app.Phone.WaitFor("Demo Coffee Lambton Quay");
        Assert.Contains("Demo Coffee Cuba Street", found);
        Assert.DoesNotContain("Petone", found);
    }

    [Fact]
    public async Task A_visitor_opens_a_stores_details_its_hours_and_calls_it()
    {
        await MenuSteps.ToHomeAsync(app);
        await app.Phone.Do(MenuSteps.InWellington);
        await MenuSteps.OpenStoresAsync(app);
        await app.Phone.Tap("View details");

        // The details opened are Lambton Quay's, the nearest store, as the order check below
        // shows.
        var details = await app.Phone.WaitFor("DIRECTIONS");
        MenuSteps.ShowsInOrder(details, "Demo Coffee Lambton Quay", "100 Lambton Quay", "Pick up", "Dine in", "Delivery");
        // A second View details on the details page opens the opening hours, listed Monday to
        // Sunday.
        await app.Phone.Tap("View details");
        MenuSteps.ShowsInOrder(await app.Phone.WaitFor("Sunday"), "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday");
        await app.Phone.Tap("CALL");
        // The call leaves no text on the screen, so it is checked in the phone's log, which
        // records the dialer's number.
        Assert.Contains("dialer opens +64 4 555 0100", app.Phone.Log);
    }

    [Fact]
    public async Task A_visitor_orders_from_a_store_of_the_list_and_gets_its_menu()
    {
        await MenuSteps.ToHomeAsync(app);
        await app.Phone.Do(MenuSteps.InWellington);
        await MenuSteps.OpenStoresAsync(app);
        await MenuSteps.OrderHereAsync(app, "Cuba");

        // The first step shows Schedule for later or the order-type question, depending on whether
        // the stores are open now, so either is awaited.
        await MenuSteps.PickUpAsync(app, await app.Phone.WaitUntil("the order configuration", s => s.Contains("Schedule for later") || s.Contains("How do you want")));
        // The store step must show Cuba Street, the store ordered from, and not the default
        // Lambton Quay.
        Assert.Contains("Demo Coffee Cuba Street", app.Phone.Screen);
        MenuSteps.ShowsInOrder(await MenuSteps.ForLaterAsync(app), "Pick up at:", "Demo Coffee Cuba Street", "Drinks", "Coffee", "Food", "Bakery");
    }
}
