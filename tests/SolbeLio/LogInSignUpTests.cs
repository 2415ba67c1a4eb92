/*
 * Drives the log-in and sign-up view model, resolved from a SolbeLioApp whose server is answered
 * by Backend. Each test sets properties the way typing would, then polls with UntilAsync until the
 * asynchronous validation state settles. AskedToValidate reads the server's recorded requests to
 * tell whether a check reached the backend or was refused locally. The log-in test covers the
 * mobile-number rules and password; the sign-up test covers names, password rules, minimum age,
 * e-mail and SMS verification; the last test shows verification belongs to the number that was
 * verified.
 */
using ApiService.DTO.Auth;
using ApiService.DTO.LoyaltyApp;
using ApiService.DTO.Member;
using Newtonsoft.Json;
using SolbeLio.CoreModule.Enums;
using SolbeLio.ProfileModule.ViewModels;
using Tests.ApiService.Core;
using static Tests.SolbeLio.SolbeLioApp;

namespace Tests.SolbeLio;

/// <summary>
/// The log-in and sign-up popup as the app builds it, against a backend that knows one registered
/// mobile number and one registered e-mail address and accepts the SMS code 1234.
/// </summary>
public class LogInSignUpTests
{
    /// <summary>
    /// Backend and AskedToValidate both compare against these exactly. A typed value must equal one
    /// of them character for character to be treated as a known login.
    /// </summary>
    private const string RegisteredNumber = "0412345678";
    private const string RegisteredEmail = "taken@example.com";

    /// <summary>
    /// Given to both the log-in field and the sign-up mobile validator. Its lengths 9 and 10 are
    /// the bounds the tests probe: "04123" has 5 characters, under 9, while "0499000000" has 10.
    /// </summary>
    private static readonly LoyaltyAppCountryAssignmentModel Australia = new()
        { CountryId = 13, CountryDescription = "Australia", PhonePrefix = 61, MobilePhoneMinLength = 9, MobilePhoneMaxLength = 10, IsDefault = true };

    /// <summary>
    /// Switches on method and path together. Any request that matches no case gets 404 with a JSON
    /// message.
    /// </summary>
    private static (int, string) Backend(LocalHttpsServer.Request request)
    {
        switch (request.Method, request.Path)
        {
            case ("POST", "/api/v3/auth/member/validateLogin"):
                // A 200 with a fully validated member answers only the two registered values;
                // anything else gets 404. The tests rely on this: a 200 makes a log-in number
                // valid but a sign-up number or e-mail invalid, and a 404 does the reverse.
                var login = JsonConvert.DeserializeObject<ValidateLoginRequest>(request.Body)!;
                return login.Login is RegisteredNumber or RegisteredEmail
                    ? (200, JsonConvert.SerializeObject(new ValidateMemberResult { Id = 5, IsOnlineRegistered = true, IsMobileValidated = true, IsEmailValidated = true }))
                    : (404, """{"Message":"No such member"}""");
            case ("POST", "/api/v3/auth/temporaryCode"):
                // Sending an SMS code always succeeds here.
                return (200, "true");
            case ("PUT", "/api/v3/auth/temporaryCode"):
                // Checking a code answers "true" only for the token "1234"; any other token, such
                // as "9999", answers "false".
                return (200, JsonConvert.DeserializeObject<PhoneTemporaryCodeValidationRequest>(request.Body)!.Token == "1234" ? "true" : "false");
            default:
                return (404, """{"Message":"Not found"}""");
        }
    }

    /// <summary>
    /// Matches any validateLogin request recorded so far whose body contains the login as a
    /// substring, so it answers for the whole test up to now.
    /// </summary>
    private static bool AskedToValidate(SolbeLioApp app, string login)
        => app.Api.Server.Requests.Any(request => request.Path.EndsWith("validateLogin") && request.Body.Contains(login));

    [Fact]
    public async Task Log_in_needs_a_number_of_the_country_length_that_the_server_knows_and_a_password()
    {
        using var app = new SolbeLioApp(Backend);
        using var viewModel = app.Get<LogInSignUpViewModel>();
        // The country is set first so that each number's length is judged against its 9 to 10
        // digit range.
        viewModel.LogInSelectedCountryAssignment = Australia;

        // Too short for the country and not all digits: refused without asking the server.
        foreach (var number in new[] { "04123", "04123x5678" })
        {
            viewModel.LogInMobileNumber = number;
            // Right after the set the state is still NotValidated, because validation runs later;
            // the Error therefore has to be awaited.
            Assert.Equal(ValidationState.NotValidated, viewModel.LogInMobileNumberValidationState);
            await UntilAsync(() => viewModel.LogInMobileNumberValidationState == ValidationState.Error);
            // An Error with no request recorded for this number shows the local rules refused it
            // before any server call.
            Assert.False(AskedToValidate(app, number));
        }

        viewModel.LogInMobileNumber = "0499000000";
        // Ten digits pass the local rules, so this number reaches the server; the server's 404
        // turns it into Error.
        await UntilAsync(() => AskedToValidate(app, "0499000000") && viewModel.LogInMobileNumberValidationState == ValidationState.Error);

        viewModel.LogInMobileNumber = RegisteredNumber;
        await UntilAsync(() => viewModel.LogInMobileNumberValidationState == ValidationState.Success);
        // A known number alone is not enough to log in. Setting a password flips CanLogin at once,
        // with no wait, and LogInCommand follows it.
        Assert.False(viewModel.CanLogin);
        viewModel.LogInPassword = "secret";
        Assert.True(viewModel.CanLogin);
        Assert.True(viewModel.LogInCommand.CanExecute(null));
    }

    [Fact]
    public async Task Sign_up_needs_valid_names_a_free_email_a_strong_password_an_old_enough_birthday_a_verified_number_and_the_terms()
    {
        using var app = new SolbeLioApp(Backend);
        // Set before the view model is resolved, because Get creates the view model now and it may
        // read the setting while being built.
        app.Settings.MinimumMemberAge = 16;
        using var viewModel = app.Get<LogInSignUpViewModel>();

        viewModel.SignUpFirstNameValidator.Value = "Ann-Marie";
        // The hyphen in "Ann-Marie" is accepted but the digit in "Sm1th" is not. The last name
        // stays invalid on purpose until the end of the test.
        viewModel.SignUpLastNameValidator.Value = "Sm1th";
        Assert.True(viewModel.SignUpFirstNameValidator.IsValid);
        Assert.False(viewModel.SignUpLastNameValidator.IsValid);

        // Each password rule is checked on its own: this one has no digit and no special character.
        viewModel.PasswordValidator.Value = "Password";
        Assert.False(viewModel.PasswordValidator.IsValid);
        // "Password" passes the other rules and fails only the digit and special-character rules,
        // so exactly two rules fail. "Passw0rd!" satisfies both.
        Assert.Equal(2, viewModel.PasswordValidator.Rules.Count(rule => !rule.IsValid));
        viewModel.PasswordValidator.Value = "Passw0rd!";
        Assert.True(viewModel.PasswordValidator.IsValid);

        // These lines show the age bound is inclusive. Born exactly 15 years ago is refused, and
        // born exactly 16 years ago (the minimum set above) is accepted.
        viewModel.SignUpBirthdayValidator.Value = DateTime.Today.AddYears(-15);
        Assert.False(viewModel.SignUpBirthdayValidator.IsValid);
        viewModel.SignUpBirthdayValidator.Value = DateTime.Today.AddYears(-16);
        Assert.True(viewModel.SignUpBirthdayValidator.IsValid);

        viewModel.SignUpEmailAddress = RegisteredEmail;
        // The registered e-mail gets a 200 from validateLogin, so it counts as taken and ends in
        // Error. The request check confirms the server was asked.
        await UntilAsync(() => viewModel.SignUpEmailValidationState == ValidationState.Error && AskedToValidate(app, RegisteredEmail));
        viewModel.SignUpEmailAddress = "new@example.com";
        await UntilAsync(() => viewModel.SignUpEmailValidationState == ValidationState.Success);

        // The number must be free, then verified with the code sent by SMS.
        var mobile = viewModel.MobileNumberValidator;
        mobile.SelectedCountryAssignment = Australia;
        mobile.MobileNumber = RegisteredNumber;
        // For sign-up a registered number is an Error, the reverse of the log-in field.
        await UntilAsync(() => mobile.MobileNumberValidationState == ValidationState.Error);
        mobile.MobileNumber = "0499000000";
        await UntilAsync(() => mobile.MobileNumberValidationState == ValidationState.Success);
        mobile.SendMobileNumberVerificationCodeCommand.Execute(null);
        // The command returns before the SMS request is sent, so the test waits for the POST to be
        // recorded before typing a code.
        await UntilAsync(() => app.Api.Server.Requests.Any(request => request is { Method: "POST", Path: "/api/v3/auth/temporaryCode" }));
        mobile.VerificationCode = "9999";
        await UntilAsync(() => mobile.VerificationCodeValidationState == ValidationState.Error);
        mobile.VerificationCode = "1234";
        // The validator becomes valid only after the free number has been confirmed by the correct
        // code.
        await UntilAsync(() => mobile.IsValid);

        viewModel.TermsAccepted = true;
        // Every field except the last name is valid and the terms are accepted, yet sign-up is
        // still refused. Correcting the last name allows it, and unticking the terms refuses it
        // again.
        Assert.False(viewModel.CanSignUp);
        viewModel.SignUpLastNameValidator.Value = "Smith";
        Assert.True(viewModel.CanSignUp);
        viewModel.TermsAccepted = false;
        Assert.False(viewModel.CanSignUp);
    }

    [Fact]
    public async Task A_verified_number_that_is_then_changed_is_no_longer_verified()
    {
        using var app = new SolbeLioApp(Backend);
        using var viewModel = app.Get<LogInSignUpViewModel>();
        var mobile = viewModel.MobileNumberValidator;
        mobile.SelectedCountryAssignment = Australia;
        mobile.MobileNumber = "0499000000";
        await UntilAsync(() => mobile.MobileNumberValidationState == ValidationState.Success);
        mobile.SendMobileNumberVerificationCodeCommand.Execute(null);
        // The code is typed without waiting for the POST; only the final IsValid is awaited.
        mobile.VerificationCode = "1234";
        await UntilAsync(() => mobile.IsValid);

        // Changing the number drops the verification at once; IsValid is false straight after the
        // set, with no wait.
        mobile.MobileNumber = "0499000001";
        Assert.False(mobile.IsValid);
    }
}
