using System.Text.RegularExpressions;
using Tests.Jobs.Harness;

namespace Tests.Jobs.Checkout;

/// <summary>The steps the checkout jobs share: a signed-in member, a pick-up order for later at Lambton Quay, a coffee in the bag.</summary>
public static partial class CheckoutSteps
{
    public const string Password = "Passw0rd!";

    /// <summary>
    /// Signs a member up with a verified mobile number (as the app's sign-up does) and logs them in
    /// through the Account tab; answers the member's access token.
    /// </summary>
    public static async Task<string> LogInMemberAsync(JobApp app, string mobile)
    {
        var (status, _) = await app.Api.CallAsync(HttpMethod.Post, "auth/temporaryCode", new { PhoneNumber = mobile });
        Assert.Equal(System.Net.HttpStatusCode.OK, status);
        var code = (await app.Api.WaitForOutputAsync($@"to {mobile}: your verification code is (\d+)")).Groups[1].Value;
        var (signedUp, body) = await app.Api.CallAsync(HttpMethod.Post, "auth/member/signup", new
        {
            Email = $"m{mobile}@example.com",
            MobilePhone = mobile,
            MobilePhoneCountryId = 1,
            MobilePhoneVerificationCode = code,
            Password,
            MemberName = "Pat",
            MemberSurname = "Payer",
            IsTermsAndConditionsAccepted = true,
            IsPrivacyPolicyAccepted = true
        });
        Assert.True(signedUp == System.Net.HttpStatusCode.Created, $"{signedUp} {body}");
        // Only a member whose e-mail address is confirmed orders as a member: the link of the confirmation e-mail is opened.
        var email = $"m{mobile}@example.com";
        await app.Api.CallAsync(HttpMethod.Post, "auth/member/resendEmailConfirmation", new { MemberEmail = email });
        var link = (await app.Api.WaitForOutputAsync($@"to {Regex.Escape(email)}: please confirm .*: (\S+)")).Groups[1].Value;
        Assert.Equal(System.Net.HttpStatusCode.OK, (await app.Api.CallAsync(HttpMethod.Get, link)).Status);

        var phone = app.Phone;
        await app.ToHomeAsync();
        await phone.Tap("Account");
        await phone.Tap("Log in or sign up");
        await phone.Tap("Log in with mobile number");
        await phone.Type("Mobile Number", mobile);
        await phone.Type("Password", Password);
        // The tab heading and the button both read "Log In": the button is the last one, enabled once
        // the typed details are checked.
        await phone.TapLast("Log In");
        await phone.WaitFor("Pat Payer");
        return (string)body!["AccessToken"]!;
    }

    /// <summary>
    /// Starts a pick-up order at Lambton Quay (the phone is in Wellington) for 10:00 on the second
    /// day the time picker offers (the store opens every day before 10 and closes after it).
    /// </summary>
    public static async Task StartPickUpOrderForLaterAsync(JobPhone phone)
    {
        await phone.Do("location -41.2865 174.7762");
        await phone.Tap("Order");
        // When every store is closed, the popup first offers to schedule for later.
        if ((await phone.WaitUntil("the order popup", screen => screen.Contains("Schedule for later") || screen.Contains("Pick up"))).Contains("Schedule for later"))
        {
            await phone.Tap("Schedule for later");
        }

        await phone.Tap("Pick up");
        await phone.Tap("Continue");
        await phone.Tap("Change store");
        await phone.Tap("location_indicator");
        await phone.WaitFor("Demo Coffee Lambton Quay");
        await phone.Tap("Order here");
        await phone.WaitFor("100 Lambton Quay");
        await phone.Tap("Confirm store");
        await phone.Tap("Order for later");
        var days = DayChoices().Match(await phone.WaitFor("choose a time")).Groups[1].Value.Split(" | ");
        await phone.Type("Day", days[1]);
        await phone.Type("Time", "10:00");
        await phone.Tap("Done");
        await phone.Tap("Start order");
        await phone.WaitFor("Pick up at:");
    }

    /// <summary>Puts a Long Black ($4.50) in the bag and opens the bag.</summary>
    public static async Task AddLongBlackAndOpenBagAsync(JobPhone phone)
    {
        // The store's name holds "Coffee" too: the menu's categories are waited for.
        await phone.WaitFor("Drinks");
        await phone.Tap("Coffee");
        await phone.Tap("Long Black");
        await phone.Tap("Add to order");
        await phone.WaitGone("Add to order");
        await phone.Tap("Bag");
        await phone.WaitFor("Checkout");
    }

    /// <summary>From the bag to checkout, where a new card is added (saved to the account when asked).</summary>
    public static async Task CheckoutWithNewCardAsync(JobPhone phone, string number, bool save = false)
    {
        // The bag takes the tap only once its order is recalculated: the member taps again until checkout opens.
        await TapUntilAsync(phone, "Checkout", "Add payment method");
        await phone.Tap("Add payment method");
        await phone.Tap("Add new card");
        await phone.Type("Card number", number);
        await phone.Type("Expiry MM/YY", "12/40");
        await phone.Type("CVV", "123");
        if (save)
        {
            // The check box is the view above its text.
            var box = Regex.Match(await phone.WaitFor("Save this card"), @"\[(\d+)\] > [^\n]*\nSave this card").Groups[1].Value;
            await phone.Do($"tap {box}");
        }

        await phone.Tap("Add card");
        await phone.WaitFor("Confirm & Pay");
    }

    /// <summary>Taps the element until the screen shows the text (three tries, 10 s apart).</summary>
    public static async Task TapUntilAsync(JobPhone phone, string element, string text)
    {
        var timeout = phone.Timeout;
        for (var attempt = 1; ; attempt++)
        {
            await phone.Tap(element);
            phone.Timeout = attempt < 3 ? TimeSpan.FromSeconds(10) : timeout;
            try
            {
                await phone.WaitFor(text);
                return;
            }
            catch (TimeoutException) when (attempt < 3 && !phone.Screen.Contains(text))
            {
            }
            finally
            {
                phone.Timeout = timeout;
            }
        }
    }

    [GeneratedRegex(@"Picker ""Day"": .*\(choices: ([^)]*)\)")]
    private static partial Regex DayChoices();
}
