using System.Net;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Menu;

public class NutritionalInformationTests(SelmeTraApp app) : IClassFixture<SelmeTraApp>
{
    private const string Mobile = "211234800";
    private const string Password = "Passw0rd!";

    [Fact]
    public async Task A_member_chooses_a_nutritional_preference_and_it_is_stored()
    {
        var phone = app.Phone;
        var (status, body) = await app.Api.CallAsync(HttpMethod.Post, "auth/member/signup", new
        {
            Email = "nora@example.com",
            MobilePhone = Mobile,
            MobilePhoneCountryId = 1,
            IsMobileValidated = true,
            IsEmailValidated = true,
            Password,
            MemberName = "Nora",
            MemberSurname = "Tester",
            IsTermsAndConditionsAccepted = true,
            IsPrivacyPolicyAccepted = true
        });
        Assert.True(status == HttpStatusCode.Created, $"sign-up: {(int)status} {body}");
        await MenuSteps.FromHomeAsync(app);
        await phone.Tap("Account");
        await phone.Tap("Log in or sign up");
        await phone.Tap("Log in with mobile number");
        await phone.Type("Mobile Number", Mobile);
        await phone.Type("Password", Password);
        await phone.Enter("Password");
        await phone.WaitFor("Nora Tester");

        await phone.Tap("cog_icon");
        await phone.Tap("Nutritional information");
        MenuSteps.ShowsInOrder(await phone.WaitFor("NutritionalInformationPopup"), "Nutritional information", "Vegetarian", "Dairy free");
        await phone.Tap("Vegetarian");
        await phone.Tap("Update nutritional information");
        await phone.WaitFor("Nutritional Information Successfully Updated");

        var token = await app.Api.LogInAsync("nora@example.com", Password);
        var (_, preferences) = await app.Api.CallAsync(HttpMethod.Get, "members/my/nutritionalPreferences", accessToken: token);
        Assert.Equal([1], preferences!.Select(preference => (int)preference["NutritionalPreferenceId"]!));
    }
}
