/*
 * Turns an Apple Pay or Google Pay platform token into an ExecutePaymentModel that carries a
 * Stripe token id. A Google Pay token is already Stripe token JSON, so only its id is read. Apple
 * Pay payment data is first posted through IStripeTokenService to get Stripe token JSON, and the
 * same id extraction is applied to that response. Any path that yields no id becomes an Error
 * result.
 */
using System.Text.Json;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Extensions;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Interfaces.PaymentProviders;
using NORRATEC.Interfaces.Models.PlatformPay;
using Newtonsoft.Json;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace BusinessLogic.Services.PaymentProviders.Stripe;

public class StripePaymentProviderService(IMitarelLogger logger,
    IMitarelInternetConnectionHelper internetConnectionHelper, IRequestHandler requestHandler, IStripeTokenService stripeTokenService)
    : BaseService(logger, internetConnectionHelper, requestHandler), IPaymentProviderService
{
    public PaymentProvider PaymentProvider { get; } = PaymentProvider.Stripe;
    public NorratecPaymentTypes SupportedPaymentTypes { get; } = NorratecPaymentTypes.Platform;

    public async Task<Result<ExecutePaymentModel, Error>> ConvertPaymentInfoToExecutePaymentModelAsync(
        PlatformPaymentPurchaseRequest paymentRequestModel, PlatformPaymentToken token)
    {
        var stripeId = await GetStripeIdAsync(token);

        if (string.IsNullOrEmpty(stripeId))
            return new Error("Failed to retrieve Stripe token ID.");

        var result = new ExecutePaymentModel
        {
            Amount = paymentRequestModel.Total,
            Token = stripeId,
            CreditCardType = token.ApplePayToken.HasValue ? CreditCardType.ApplePay : CreditCardType.GooglePay,
            SetOrderAsValidatedOnSuccess = true,
            PaymentProvider = PaymentProvider
        };

        return result;
    }

    public Task<Result<string, Error>> TokenizeCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken,
        int? locationNo = null)
    {
        throw new NotImplementedException("Card tokenization is not supported by the selected payment provider");
    }

    private async Task<string?> GetStripeIdAsync(PlatformPaymentToken token)
    {
        // Google Pay is checked first, and the Apple Pay token is tried only when it has no token;
        // with neither token the result is null.
        var googleToken = token.GooglePayToken?.Token;

        if (googleToken != null)
            return GetStripePayTokenId(googleToken);

        var norratecApplePayToken = token.ApplePayToken;

        return norratecApplePayToken != null ? await GetApplePayTokenIdAsync(norratecApplePayToken.Value) : null;
    }

    private static string? GetStripePayTokenId(string stripeResponse)
    {
        if (string.IsNullOrEmpty(stripeResponse))
            return null;

        // Parse throws on malformed JSON and GetProperty throws when there is no id property, so
        // only empty input gives null here.
        using var doc = JsonDocument.Parse(stripeResponse);
        var root = doc.RootElement;
        var id = root.GetProperty("id").GetString();

        return id;
    }

    private async Task<string?> GetApplePayTokenIdAsync(NorratecApplePayToken norratecApplePayToken)
    {
        // The Apple Pay payment data is serialized with Newtonsoft.Json and sent as the token; a
        // failed post gives null, which the caller turns into an Error.
        var token = JsonConvert.SerializeObject(norratecApplePayToken.PaymentData);
        var postTokenResult = await stripeTokenService.PostTokenAsync(token);
        return postTokenResult.IsSuccess ? GetStripePayTokenId(postTokenResult.Response!) : null;
    }
}
