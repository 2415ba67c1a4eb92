using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.CardConnect;
using ApiService.DTO.CreditCard.Windcave;
using ApiService.DTO.Enums;
using BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tests.BusinessLogic.Services;

/// <summary>
/// A listener on 127.0.0.1 (HTTPS, as the app's API is always called over HTTPS) answering as the
/// app's backend does for order payments and transaction status, and as the CardConnect and
/// Windcave gateways do for card tokenization. A card number or wallet token listed in Declined is
/// declined by the gateway (cards) or by the backend's charge (tokens); anything else is approved.
/// </summary>
internal sealed class PaymentGatewayListener : IAsyncDisposable
{
    private readonly WebApplication _app;
    private readonly ConcurrentDictionary<Guid, bool> _transactions = new();
    private readonly ConcurrentDictionary<string, string?> _windcaveSessions = new();

    public HashSet<string> Declined { get; } = [];

    public ConcurrentQueue<ExecutePaymentModel> Charges { get; } = new();

    public string Address { get; private set; } = string.Empty;

    /// <summary>
    /// Where the Windcave gateway sends a rejected card (the loyalty app settings name it).
    /// </summary>
    public string WindcaveErrorCallback => $"{Address}/windcave/declined";

    private PaymentGatewayListener()
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, 0, listen => listen.UseHttps(CreateCertificate())));
        _app = builder.Build();

        // Backend: OnlineOrders/{id}/pay charges the order and payments/{transactionId} tells how it went.
        _app.MapPost("/api/v3/OnlineOrders/{orderId:long}/pay", async (long orderId, HttpRequest request) =>
        {
            var charge = JsonConvert.DeserializeObject<ExecutePaymentModel>(await ReadAsync(request))!;
            Charges.Enqueue(charge);
            var transactionId = Guid.NewGuid();
            var token = string.IsNullOrEmpty(charge.Token) ? charge.GooglePayToken?.RawData ?? string.Empty : charge.Token;
            _transactions[transactionId] = charge.Amount > 0 && !Declined.Contains(token);
            return Json(new PaymentResponse { TransactionId = transactionId });
        });
        _app.MapGet("/api/v3/payments/{transactionId:guid}", (Guid transactionId) => Json(new TransactionStatusResponse
        {
            TransactionId = transactionId,
            Status = !_transactions.TryGetValue(transactionId, out var approved) ? PaymentTransactionStatus.Unknown
                : approved ? PaymentTransactionStatus.Success : PaymentTransactionStatus.Failed
        }));

        // CardConnect (CardSecure) gateway: a token for the card, or an error code.
        _app.MapPost("/cardsecure/api/v1/ccn/tokenize", async (HttpRequest request) =>
        {
            var account = JObject.Parse(await ReadAsync(request)).Value<string>("account")!;
            return Json(Declined.Contains(account)
                ? new CardConnectTokenizationResponse { ErrorCode = 14, Message = "Invalid card" }
                : new CardConnectTokenizationResponse { ErrorCode = 0, Token = "9" + account[1..] });
        });

        // Windcave: the backend opens a session, the gateway takes the card into it, the backend
        // tells the card id the session ended with.
        _app.MapPost("/api/v3/payments/paymentExpress/session", () =>
        {
            var sessionId = Guid.NewGuid().ToString("N");
            _windcaveSessions[sessionId] = null;
            return Json(new WindcavePurchaseSessionSettings { AjaxPostUrl = $"{Address}/windcave/sessions/{sessionId}", SessionToken = sessionId });
        });
        _app.MapPost("/windcave/sessions/{sessionId}", async (string sessionId, HttpRequest request) =>
        {
            var card = JsonConvert.DeserializeObject<WindcaveValidateCardRequestModel>(await ReadAsync(request))!.Card;
            var declined = Declined.Contains(card.CardNumber);
            _windcaveSessions[sessionId] = declined ? null : $"card-{card.CardNumber[^4..]}-{card.DateExpiryMonth}{card.DateExpiryYear}";
            var next = declined ? $"{WindcaveErrorCallback}?sessionId={sessionId}" : $"{Address}/windcave/done?sessionId={sessionId}";
            return Json(new WindcaveTransactionResponse { Id = sessionId, Links = [new WindcaveLink { Rel = "done", Url = next }] });
        });
        _app.MapGet("/api/v3/payments/paymentExpress/session", (string sessionId) =>
        {
            var cardId = _windcaveSessions.GetValueOrDefault(sessionId);
            return Json(new WindcaveSessionResponse { CardId = cardId, IsTransactionAuthorized = cardId is not null });
        });
    }

    public static async Task<PaymentGatewayListener> StartAsync()
    {
        var listener = new PaymentGatewayListener();
        await listener._app.StartAsync();
        listener.Address = listener._app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
        return listener;
    }

    public async ValueTask DisposeAsync() => await _app.DisposeAsync();

    private static async Task<string> ReadAsync(HttpRequest request) => await new StreamReader(request.Body).ReadToEndAsync();

    private static IResult Json(object value) => Results.Text(JsonConvert.SerializeObject(value), "application/json");

    private static X509Certificate2 CreateCertificate()
    {
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        request.CertificateExtensions.Add(names.Build());
        using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddMinutes(-5), DateTimeOffset.Now.AddHours(1));
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pkcs12), null);
    }
}
