/*
 * Converts platform pay tokens into ExecutePaymentModel and tokenizes cards through a Windcave
 * session. Tokenization runs in order: open a session, post the card details to the session's post
 * URL, reject responses whose links point to the configured error callback, let the secure handler
 * follow any 3DSecure link, then read the session status for the card id. Cancellation is checked
 * after the session and validation calls and again with the status result, and each of these
 * failures returns an Error result.
 */
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.Windcave;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using ApiService.Services.Subjects;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Extensions;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models.PlatformPay;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace BusinessLogic.Services.PaymentProviders.Windcave;

public class WindcavePaymentProviderService : BaseService, IPaymentProviderService
{
    /// <summary>
    /// Shared by the session, validation and SecureRunAsync failure paths; the status step uses its
    /// own message.
    /// </summary>
    private const string TokenizeCardErrorMessage = "Couldn't tokenize card.";
    private readonly ICreditCardService _creditCardService;
    private readonly LoyaltyAppSubject _loyaltyAppSubject;
    private readonly ICreditCardSecureHandler _creditCardSecureHandler;

    public WindcavePaymentProviderService(IMitarelLogger logger, IMitarelInternetConnectionHelper internetConnectionHelper,
        IRequestHandler requestHandler, ICreditCardService creditCardService, LoyaltyAppSubject loyaltyAppSubject,
        ICreditCardSecureHandler creditCardSecureHandler)
        : base(logger, internetConnectionHelper, requestHandler)
    {
        _creditCardService = creditCardService;
        _loyaltyAppSubject = loyaltyAppSubject;
        _creditCardSecureHandler = creditCardSecureHandler;
    }

    public PaymentProvider PaymentProvider { get; } = PaymentProvider.PaymentExpress;
    /// <summary>
    /// Flags combine, so this provider reports both card and platform payment support.
    /// </summary>
    public NorratecPaymentTypes SupportedPaymentTypes { get; } = NorratecPaymentTypes.Card | NorratecPaymentTypes.Platform;

    public async Task<Result<ExecutePaymentModel, Error>> ConvertPaymentInfoToExecutePaymentModelAsync(
        PlatformPaymentPurchaseRequest paymentRequestModel, PlatformPaymentToken token)
    {
        // The token and purchase request are merged into a Norratec model by an extension method,
        // then mapped to the DTO below.
        var norratecPaymentRequestModel = token.ToNorratecPaymentRequestModel(paymentRequestModel);
        return await InternalCreatePlatformPayExecutePaymentRequestAsync(norratecPaymentRequestModel);
    }

    public async Task<Result<string, Error>> TokenizeCardAsync(NorratecCardModel cardModel,
        CancellationToken cancellationToken, int? locationNo = null)
    {
        // The work runs inside SecureRunAsync, with the tokenize error result supplied as the
        // alternative outcome.
        return await SecureRunAsync(
            () => InternalTokenizeCardAsync(cardModel, cancellationToken, locationNo),
            new Result<string, Error>(new Error(TokenizeCardErrorMessage)));
    }

    public async Task<Result<string, Error>> InternalTokenizeCardAsync(NorratecCardModel cardModel,
        CancellationToken cancellationToken, int? locationNo = null)
    {
        // The session request carries the location number when one is given, otherwise null.
        var getWindcaveSession = locationNo.HasValue
            ? await _creditCardService.GetWindcaveSessionAsync(new WindcavePurchaseSessionRequest(locationNo))
            : await _creditCardService.GetWindcaveSessionAsync(new WindcavePurchaseSessionRequest(null));

        // The session call takes no token, so cancellation is only observed here after it returns.
        if (!getWindcaveSession.IsSuccess || cancellationToken.IsCancellationRequested)
        {
            return new Result<string, Error>(new Error(TokenizeCardErrorMessage));
        }

        var getValidateWindcaveCardRequestInfo =
            GetValidateWindcaveCardRequestInfo(getWindcaveSession.Response.AjaxPostUrl, cardModel);

        var getValidateWindcaveCardResult =
            await SendRequestAsync<WindcaveTransactionResponse>(getValidateWindcaveCardRequestInfo);

        // The null-forgiving operator assumes loyalty app settings are already present; a null
        // Value throws here.
        var paymentExpressTokenizationErrorCallbackUrl = _loyaltyAppSubject.Value!.AppSettings
            .PaymentExpressTokenizationErrorCalbackUrl;

        // Fails when the post failed, returned no links, any link URL contains the configured
        // error callback URL, or cancellation was requested.
        if (!getValidateWindcaveCardResult.IsSuccess
            || getValidateWindcaveCardResult.Response.Links.IsNullOrEmpty()
            || getValidateWindcaveCardResult.Response.Links.Any(link =>
                link.Url.Contains(paymentExpressTokenizationErrorCallbackUrl))
            || cancellationToken.IsCancellationRequested)
        {
            return new Result<string, Error>(new Error(TokenizeCardErrorMessage));
        }

        // A link with Rel 3DSecure is handed to the secure handler and awaited, so the status
        // query below runs only after that handling ends; without such a link the status is read
        // straight away.
        var handleSecureSessionLink =
            getValidateWindcaveCardResult.Response.Links.FirstOrDefault(link => link.Rel == "3DSecure");

        if (!string.IsNullOrEmpty(handleSecureSessionLink?.Url))
        {
            await _creditCardSecureHandler.HandleAsync(handleSecureSessionLink.Url, cancellationToken);
        }

        return await GetSessionStatusAsync(getValidateWindcaveCardResult.Response.Id, locationNo, cancellationToken);
    }

    private async Task<Result<ExecutePaymentModel, Error>> InternalCreatePlatformPayExecutePaymentRequestAsync(
        NorratecPaymentRequestModel norratecPaymentRequest)
    {
        var executePaymentRequest = norratecPaymentRequest.ToDtoExecutePaymentModel();

        // Platform payments mark the order as validated when the payment succeeds, as the Stripe
        // provider also does.
        executePaymentRequest.SetOrderAsValidatedOnSuccess = true;

        executePaymentRequest.PaymentProvider = PaymentProvider;

        // No asynchronous work happens here: the model converts implicitly to a success Result and
        // is wrapped in a completed task.
        return await Task.FromResult<Result<ExecutePaymentModel, Error>>(executePaymentRequest);
    }

    private async Task<Result<string, Error>> GetSessionStatusAsync(string sessionId, int? locationNo,
        CancellationToken cancellationToken)
    {
        var getWindcaveSession =
            await _creditCardService.GetWindcaveSessionStatusAsync(sessionId, locationNo, cancellationToken);

        // On success the CardId string converts implicitly to a success Result; failure or
        // cancellation gives a separate error message.
        return getWindcaveSession.IsSuccess && !cancellationToken.IsCancellationRequested
            ? getWindcaveSession.Response.CardId
            : new Result<string, Error>(new Error("Couldn't get tokenization result."));
    }

    private static PostRequestInfo<WindcaveTransactionResponse> GetValidateWindcaveCardRequestInfo(
        string paymentUrlAddress,
        NorratecCardModel cardModel)
    {
        var validateCardRequestInfo = new WindcaveValidateCardRequestModel
        {
            Card = new WindcaveValidateCardModel
            {
                CardNumber = cardModel.CardNumber,
                DateExpiryMonth = cardModel.ExpirationDate.Month.ToString("D2"),
                DateExpiryYear = (cardModel.ExpirationDate.Year - 2000).ToString(),
                Cvc2 = cardModel.SecurityCode
            }
        };

        return new PostRequestInfo<WindcaveTransactionResponse>(paymentUrlAddress, validateCardRequestInfo);
    }
}
