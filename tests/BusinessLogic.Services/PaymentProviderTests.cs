/*
 * Each test drives one payment provider service through PaymentBusinessLogic against a
 * PaymentGatewayListener that stands in for both the gateways and the backend API, then checks
 * what the listener recorded in Charges. xUnit calls InitializeAsync before each test and
 * DisposeAsync after it, so every test gets its own listener, cache directory and requirements
 * subject. InitializeAsync starts the listener first, because everything after it is pointed at
 * its Address: the credit card service and the account and order services through "/api/", and the
 * CardConnect and Windcave services through the loyalty app settings. A test refuses a card or
 * wallet token by adding it to _listener.Declined before the payment, then asserts on the outcome
 * and on how many charges reached the listener.
 */
using ApiService.Common.Services;
using ApiService.Core.Abstractions.Interfaces;
using ApiService.Core.Factories;
using ApiService.Core.Handlers;
using ApiService.Core.Interfaces;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.CardConnect;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.Interfaces;
using ApiService.Services;
using ApiService.Services.Assignments;
using ApiService.Services.Subjects;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services;
using BusinessLogic.Services.PaymentProviders.Adyen;
using BusinessLogic.Services.PaymentProviders.CardConnect;
using BusinessLogic.Services.PaymentProviders.Stripe;
using BusinessLogic.Services.PaymentProviders.Windcave;
using BusinessLogic.Services.Subjects;
using Flurl.Http;
using Flurl.Http.Configuration;
using Flurl.Http.Newtonsoft;
using MITAREL.Common.Abstractions.Enums;
using MITAREL.Common.Implementations;
using MITAREL.Common.Subjects;
using MITAREL.Core.Utilities;
using MITAREL.Logging;
using MITAREL.Logging.Abstractions;
using MITAREL.PersistentStorage;
using Newtonsoft.Json;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models.PlatformPay;

namespace Tests.BusinessLogic.Services;

/// <summary>
/// Each payment provider against a local gateway and backend: the app's own request handler and
/// API services, with the loyalty app settings pointing the gateways at the listener.
/// </summary>
public sealed class PaymentProviderTests : IAsyncLifetime
{
    /// <summary>
    /// The tests never add this number to _listener.Declined, so it is expected to tokenise and be
    /// charged.
    /// </summary>
    private const string ApprovedCard = "4111111111111111";
    /// <summary>
    /// The tests add this number to _listener.Declined before tokenising it, so the gateway refuses
    /// it.
    /// </summary>
    private const string DeclinedCard = "4000000000000002";
    /// <summary>
    /// The same order id is passed to every card and wallet payment.
    /// </summary>
    private const long OrderId = 42;

    /// <summary>
    /// A sealed subclass gives the test its own subject to push network states into, and
    /// InitializeAsync pushes Internet before the helper is built on it.
    /// </summary>
    private sealed class Connectivity : ConnectivityChangedSubject;

    private sealed class InternetConnection(Connectivity connectivity) : MitarelInternetConnectionHelper(new DeviceHelper(connectivity), new AsyncHelper())
    {
        /// <summary>
        /// Completes at once, so the helper's reaction to a lost connection does nothing in these
        /// tests.
        /// </summary>
        protected override Task OnLackOfInternetAsync() => Task.CompletedTask;
    }

    /// <summary>
    /// Both AppAuth instances use an empty API key and the listener's "/api/" URL.
    /// </summary>
    private sealed record AppAuth(string ApiUrl, string ApiKey) : IAppAuthModel;

    /// <summary>
    /// The phone's wallet: it hands over the token it was given for every payment.
    /// </summary>
    private sealed class Wallet(string googlePayToken) : IPlatformPayService
    {
        /// <summary>
        /// Ignores the purchase request and wraps the same raw string as a Google Pay token on
        /// every call.
        /// </summary>
        public Task<PlatformPaymentToken?> GetPlatformPaymentTokenAsync(PlatformPaymentPurchaseRequest request)
            => Task.FromResult<PlatformPaymentToken?>(new PlatformPaymentToken(new NorratecGooglePayToken(googlePayToken)));

        /// <summary>
        /// Always true, so the wallet never reports itself unavailable.
        /// </summary>
        public Task<bool> CanMakePaymentAsync() => Task.FromResult(true);
    }

    /// <summary>
    /// The "N" format gives 32 hex digits with no hyphens, so each test instance gets its own
    /// directory for cache.db, and DisposeAsync deletes it recursively.
    /// </summary>
    private readonly string _cacheDirectory = Path.Combine(Path.GetTempPath(), "bl-payments-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The null! fields stay null until InitializeAsync assigns them, and xUnit runs it before each
    /// test body.
    /// </summary>
    private PaymentGatewayListener _listener = null!;
    private CacheService _cache = null!;
    private readonly MitarelLogger _logger = new();
    private InternetConnection _internet = null!;
    private IRequestHandler _requestHandler = null!;
    private CreditCardService _creditCardService = null!;
    private LoyaltyAppSubject _loyaltyAppSubject = null!;
    private LoyaltyAppAssignment _loyaltyAppAssignment = null!;
    /// <summary>
    /// Shared by the requirements configurators, which fill its Value, and by every
    /// PaymentBusinessLogic built in Payments.
    /// </summary>
    private readonly PaymentProviderRequirementsSubject _requirements = new();

    public async Task InitializeAsync()
    {
        // The listener must be running first, because its Address and Windcave error callback are
        // used by everything below.
        _listener = await PaymentGatewayListener.StartAsync();
        _cache = new CacheService(Path.Combine(_cacheDirectory, "cache.db"), () => [], TimeSpan.FromDays(1));
        var connectivity = new Connectivity();
        // Marks the network as reachable before InternetConnection is built on this subject.
        connectivity.OnNext(MitarelNetworkAccess.Internet);
        _internet = new InternetConnection(connectivity);

        // The listener's certificate is made for this run, so the test's HTTP clients trust it.
        var clients = new FlurlClientCache().WithDefaults(builder => builder
            .WithSettings(settings => settings.JsonSerializer = new NewtonsoftJsonSerializer(new JsonSerializerSettings()))
            .ConfigureInnerHandler(handler => handler.ServerCertificateCustomValidationCallback = (_, _, _, _) => true));
        // Every service built here and in Payments shares this handler, so all of their traffic
        // goes through the clients configured above.
        _requestHandler = new RequestHandler(new AsyncHelper(), new NorratecSslCertificateErrorHandler(), _logger,
            new LoggingConfiguration(false, false), new NorratecFlurlClientProvider(new NorratecFlurlClientCachingStrategyProvider(), clients), []);
        var appAuth = new AppAuth($"{_listener.Address}/api/", string.Empty);
        // Card tokenising and paying through CreditCardService go to the listener's "/api/"
        // address.
        _creditCardService = new CreditCardService(_requestHandler, appAuth);

        _loyaltyAppSubject = new LoyaltyAppSubject(_cache);
        // The pushed settings aim CardConnect at the listener with AVS checks off, and aim the
        // Windcave tokenisation error callback at the listener.
        _loyaltyAppSubject.OnNext(new LoyaltyAppModel
        {
            AppSettings = new LoyaltyAppSettingsModel
            {
                DefaultCardConnectSettings = new CardConnectSettingsResponse { ApiUrl = _listener.Address, IsAvsEnabled = false },
                PaymentExpressTokenizationErrorCalbackUrl = _listener.WindcaveErrorCallback
            }
        });
        // The CardConnect service and its requirements configurator read the gateway settings
        // through this assignment, which wraps the subject filled above.
        _loyaltyAppAssignment = new LoyaltyAppAssignment(_loyaltyAppSubject, _requestHandler, new ServiceAssignmentSemaphoreProvider(), _logger, _internet,
            new LoyaltyAppService(_requestHandler, appAuth));
    }

    public async Task DisposeAsync()
    {
        // The listener is stopped first, then the cache is disposed before its directory is
        // removed.
        await _listener.DisposeAsync();
        _cache.Dispose();
        Directory.Delete(_cacheDirectory, true);
    }

    /// <summary>
    /// Builds a new PaymentBusinessLogic around the given provider on each call, reusing the shared
    /// handler, credit card service and requirements. Card tests pass no wallet and get one holding
    /// an empty token.
    /// </summary>
    private PaymentBusinessLogic Payments(IPaymentProviderService provider, IPlatformPayService? wallet = null)
    {
        var appAuth = new AppAuth($"{_listener.Address}/api/", string.Empty);
        return new PaymentBusinessLogic(wallet ?? new Wallet(string.Empty), provider, _creditCardService, _requirements,
            new AccountProviderService(_requestHandler, _logger, appAuth), _logger, _requestHandler, _internet,
            new ApiInfoSubject(_cache), new OnlineOrderService(_requestHandler, appAuth));
    }

    /// <summary>
    /// Builds a card that expires two years from today, with security code "123".
    /// </summary>
    private static NorratecCardModel Card(string number) => new(number, DateTime.Today.AddYears(2), "123");

    /// <summary>
    /// Tokenises first and fails the test with the provider's error message if that step fails. It
    /// then pays 12.50 for OrderId with the token and the card's security code and expiry.
    /// </summary>
    private async Task<PaymentResult> PayWithCardAsync(IPaymentProviderService provider, string cardNumber)
    {
        var card = Card(cardNumber);
        var token = await provider.TokenizeCardAsync(card, CancellationToken.None);
        Assert.True(token.IsSuccess, token.Error?.Message);
        return await Payments(provider).PayByCardAsync(OrderId, new NorratecPaymentRequestModel(12.50m, token.Data!, null, card.SecurityCode, card.ExpirationDate));
    }

    [Fact]
    public async Task CardConnect_tokenizes_at_the_gateway_the_loyalty_app_names_and_stops_at_a_declined_card()
    {
        var cardConnect = new CardConnectPaymentProviderService(_logger, _internet, _requestHandler, _creditCardService, _loyaltyAppAssignment);
        // Configure fills _requirements without blocking the test, so the test polls for a
        // non-null Value before reading it.
        new CardConnectRequirementsConfigurator(_requirements, _loyaltyAppAssignment).Configure();
        await WaitForAsync(() => _requirements.Value is not null);
        Assert.True(_requirements.Value!.IsSecureCodeOnPayRequired);

        var paid = await PayWithCardAsync(cardConnect, ApprovedCard);

        Assert.True(paid.IsSuccess);
        // Exactly one charge must reach the listener for the approved card.
        var charge = Assert.Single(_listener.Charges);
        // The charge must carry the token "9111111111111111" rather than the card number, along
        // with the CardConnect provider and the 12.50 amount.
        Assert.Equal((PaymentProvider.CardConnect, "9111111111111111", 12.50m), (charge.PaymentProvider, charge.Token, charge.Amount));

        _listener.Declined.Add(DeclinedCard);
        var declined = await cardConnect.TokenizeCardAsync(Card(DeclinedCard), CancellationToken.None);
        Assert.True(declined.IsFailure);
        Assert.Equal("Couldn't tokenize card.. Invalid card", declined.Error!.Message);
        Assert.Single(_listener.Charges);
    }

    [Fact]
    public async Task Windcave_takes_the_card_into_a_gateway_session_and_a_card_sent_to_the_error_callback_is_refused()
    {
        var windcave = new WindcavePaymentProviderService(_logger, _internet, _requestHandler, _creditCardService, _loyaltyAppSubject, null!);
        new WindcaveRequirementsConfigurator(_requirements).Configure();

        var paid = await PayWithCardAsync(windcave, ApprovedCard);

        Assert.True(paid.IsSuccess);
        var charge = Assert.Single(_listener.Charges);
        // Windcave charges are recorded with the PaymentExpress provider value.
        Assert.Equal(PaymentProvider.PaymentExpress, charge.PaymentProvider);
        // The expected token is "card-", the card's last four digits, a dash, the two-digit expiry
        // month and the expiry year minus 2000. For example, an expiry in July 2030 gives
        // "card-1111-0730".
        Assert.Equal($"card-1111-{DateTime.Today.AddYears(2):MM}{DateTime.Today.AddYears(2).Year - 2000}", charge.Token);

        // A declined card added here makes Windcave tokenisation fail with the message below.
        _listener.Declined.Add(DeclinedCard);
        var declined = await windcave.TokenizeCardAsync(Card(DeclinedCard), CancellationToken.None);
        Assert.True(declined.IsFailure);
        Assert.Equal("Couldn't tokenize card.", declined.Error!.Message);
    }

    [Theory]
    [InlineData("Stripe")]
    [InlineData("Adyen")]
    public async Task A_wallet_payment_is_paid_only_when_the_backend_verifies_the_charge(string providerName)
    {
        // Stripe turns the wallet token into its own token id; Adyen passes the wallet token on.
        IPaymentProviderService provider = providerName == "Stripe"
            ? new StripePaymentProviderService(_logger, _internet, _requestHandler, new StripeTokenService(_requestHandler))
            : new AdyenPaymentProviderService(_logger, _internet, _requestHandler);
        // The wallet hands over this JSON string as its Google Pay token, and the declined token
        // differs from it only in the id.
        var approvedToken = """{"id":"tok_visa","protocolVersion":"ECv2","signature":"MEUC","signedMessage":"{}"}""";
        var declinedToken = approvedToken.Replace("tok_visa", "tok_chargeDeclined");
        // Stripe charges the id it takes from the token, so its declined entry is the id. Adyen
        // passes the whole token on, so its declined entry is the full JSON.
        var declinedCharge = providerName == "Stripe" ? "tok_chargeDeclined" : declinedToken;
        _listener.Declined.Add(declinedCharge);
        // The purchase has one 4.50 item and a 4.50 total.
        var request = new PlatformPaymentPurchaseRequest(OrderId, [new PlatformPaymentItem("Flat White", 4.50m)], 4.50m, null, null, null);

        // Both payments use the same provider instance but a new PaymentBusinessLogic with its own
        // wallet.
        var paid = await Payments(provider, new Wallet(approvedToken)).PayByPlatformPayAsync(request);
        var declined = await Payments(provider, new Wallet(declinedToken)).PayByPlatformPayAsync(request);

        Assert.True(paid.IsSuccess);
        Assert.False(declined.IsSuccess);
        // The declined wallet payment still reaches the listener as a charge, so the refusal comes
        // from the charge check and not from an earlier step.
        Assert.Equal(2, _listener.Charges.Count);
        // Every recorded charge must carry the provider's own PaymentProvider value and the 4.50
        // amount.
        Assert.All(_listener.Charges, charge => Assert.Equal((provider.PaymentProvider, 4.50m), (charge.PaymentProvider!.Value, charge.Amount)));
        // The approved payment is made first, and the test expects it to be the first recorded
        // charge.
        var firstCharge = _listener.Charges.First();
        Assert.Equal(providerName == "Stripe" ? "tok_visa" : approvedToken,
            providerName == "Stripe" ? firstCharge.Token : firstCharge.GooglePayToken?.RawData);
    }

    [Fact]
    public async Task A_wallet_token_the_provider_cannot_turn_into_a_payment_is_not_charged()
    {
        // The Google Pay answer carries no Stripe token id, so Stripe has nothing to charge.
        var stripe = new StripePaymentProviderService(_logger, _internet, _requestHandler, new StripeTokenService(_requestHandler));
        var request = new PlatformPaymentPurchaseRequest(OrderId, [new PlatformPaymentItem("Flat White", 4.50m)], 4.50m, null, null, null);

        // The token's id is empty.
        var paid = await Payments(stripe, new Wallet("""{"id":""}""")).PayByPlatformPayAsync(request);

        Assert.False(paid.IsSuccess);
        // No charge may reach the listener when Stripe has no token id.
        Assert.Empty(_listener.Charges);
    }

    /// <summary>
    /// Checks the condition before each 20 ms delay, up to 100 times, or about two seconds in all.
    /// It returns without failing when time runs out, so the caller's own assertion reports the
    /// failure.
    /// </summary>
    private static async Task WaitForAsync(Func<bool> condition)
    {
        for (var attempt = 0; attempt < 100 && !condition(); attempt++)
        {
            await Task.Delay(20);
        }
    }
}
