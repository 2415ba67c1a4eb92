using System.Text.RegularExpressions;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Menu;

public class MemberMenuTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    private const string Email = "nora@example.com";
    private const string Mobile = "211234800";
    private const string Password = "Passw0rd!";

    [Fact]
    public async Task A_member_chooses_a_nutritional_preference_and_it_is_stored()
    {
        var phone = app.Phone;
        await ToHomeLoggedInAsync();
        await phone.Tap("Account");
        await phone.Tap("cog_icon");
        await phone.Tap("Nutritional information");
        MenuSteps.ShowsInOrder(await phone.WaitFor("NutritionalInformationPopup"), "Nutritional information", "Vegetarian", "Dairy free");
        await phone.Tap("Vegetarian");
        await phone.Tap("Update nutritional information");
        await phone.WaitFor("Nutritional Information Successfully Updated");

        var (_, preferences) = await app.Api.CallAsync(HttpMethod.Get, "members/my/nutritionalPreferences", accessToken: await app.Api.LogInAsync(Email, Password));
        // Exactly one preference must be stored, with id 1, after Vegetarian alone was tapped.
        Assert.Equal([1], preferences!.Select(preference => (int)preference["NutritionalPreferenceId"]!));
    }

    [Fact]
    public async Task A_member_marks_a_favourite_store_and_lists_only_the_favourites()
    {
        var phone = app.Phone;
        await ToHomeLoggedInAsync();
        await phone.Do(MenuSteps.InWellington);
        await phone.Tap("Order");
        await MenuSteps.PickUpAsync(app, await phone.WaitUntil("the order configuration", s => s.Contains("Schedule for later") || s.Contains("How do you want")));
        await phone.Tap("Change store");
        var stores = await phone.WaitFor("Demo Coffee Petone");

        // The heart on Cuba Street's tile (the header has one too: the favourites filter).
        var heart = Regex.Match(stores, @"\[(\d+)\] > image favorite_heart_unselected\s*\n\s*Demo Coffee Cuba Street").Groups[1].Value;
        // Tap would match the header's heart as well, so the number read from the screen just
        // printed is tapped directly.
        await phone.Do($"tap {heart}");
        MenuSteps.ShowsInOrder(await phone.WaitFor("favorite_heart_selected"), "favorite_heart_selected", "Demo Coffee Cuba Street");
        // Find takes the first label that matches exactly. Here that is the header's favourites
        // filter, since Cuba Street's heart is now selected.
        await phone.Tap("image favorite_heart_unselected");
        // Lambton Quay going from the screen shows the filter has been applied, and only Cuba
        // Street must remain.
        var favourites = await phone.WaitGone("Lambton Quay");
        Assert.Contains("Demo Coffee Cuba Street", favourites);
        Assert.DoesNotContain("Petone", favourites);

        var (_, member) = await app.Api.CallAsync(HttpMethod.Get, "auth/member/currentUser", accessToken: await app.Api.LogInAsync(Email, Password));
        // The favourite marked in the app must reach the member's record as location number 2.
        Assert.Equal(2, (int?)member!["FavoriteLocationNo"]);
    }

    /// <summary>To the home page with the member logged in: signed up through the API and logged in through the app once.</summary>
    private async Task ToHomeLoggedInAsync()
    {
        var phone = app.Phone;
        await MenuSteps.ToHomeAsync(app);
        await phone.Tap("Account");
        // The other test in the class may already have logged the member in. The profile then
        // shows the member's name instead of the login prompt, and both sign-up and login are
        // skipped.
        if ((await phone.WaitUntil("the profile", s => s.Contains("Log in or sign up") || s.Contains("Nora Tester"))).Contains("Log in or sign up"))
        {
            await app.Api.SignUpAsync(Email, Mobile, Password, "Nora", "Tester");
            await phone.Tap("Log in or sign up");
            await phone.Tap("Log in with mobile number");
            await phone.Type("Mobile Number", Mobile);
            await phone.Type("Password", Password);
            // Pressing Enter on the password field submits the login from the keyboard.
            await phone.Enter("Password");
            await phone.WaitFor("Nora Tester");
        }

        await phone.Tap("Home");
        await phone.WaitFor("== HomePage ==");
    }
}
