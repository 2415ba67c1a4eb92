/*
 * Turns card details and Apple Pay or Google Pay tokens into CardConnect tokens by posting them to
 * the tokenize endpoint. For platform pay, it builds an ExecutePaymentModel carrying the returned
 * token. The API base URL comes from the loyalty app's default CardConnect settings when no
 * location number is given. With a location number, it comes from that location's settings fetched
 * through the credit card service. Card tokenization runs through SecureRunAsync with a fixed
 * fallback error, while the platform pay path calls the endpoint directly and fails with the
 * gateway's own message.
 */
using ApiService.Common.DTO;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.CardConnect;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Extensions;
using BusinessLogic.Interfaces.Models;
using Flurl;
using NORRATEC.Interfaces.Models.PlatformPay;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace BusinessLogic.Services.PaymentProviders.CardConnect;

public class CardConnectPaymentProviderService : BaseService, IPaymentProviderService
{
  private readonly ICreditCardService _creditCardService;
  private readonly ILoyaltyAppAssignment _loyaltyAppAssignment;
  /// <summary>
  /// A tokenize response counts as successful only when its error code equals this value and a
  /// non-empty token is present.
  /// </summary>
  private const int NoErrorCardConnectErrorCode = 0;
  /// <summary>
  /// Appended directly to the configured base URL by GetTokenizationUrl for both card and platform
  /// pay requests.
  /// </summary>
  private const string TokenizationEndpoint = "/cardsecure/api/v1/ccn/tokenize";
  private const string TokenizeCardErrorMessage = "Couldn't tokenize card.";

  public CardConnectPaymentProviderService(IMitarelLogger logger, IMitarelInternetConnectionHelper internetConnectionHelper, IRequestHandler requestHandler, ICreditCardService creditCardService, ILoyaltyAppAssignment loyaltyAppAssignment) : base(logger, internetConnectionHelper, requestHandler)
  {
    _creditCardService = creditCardService;
    _loyaltyAppAssignment = loyaltyAppAssignment;
    PaymentProvider = PaymentProvider.CardConnect;
    SupportedPaymentTypes = NorratecPaymentTypes.Card | NorratecPaymentTypes.Gift;
  }

  /// <inheritdoc />
  public PaymentProvider PaymentProvider { get; }

  /// <inheritdoc />
  public NorratecPaymentTypes SupportedPaymentTypes { get; }

  /// <inheritdoc />
  public async Task<Result<ExecutePaymentModel, Error>> ConvertPaymentInfoToExecutePaymentModelAsync(PlatformPaymentPurchaseRequest paymentRequestModel, PlatformPaymentToken token)
  {
    var norratecPaymentRequest = token.ToNorratecPaymentRequestModel(paymentRequestModel);
    var executePaymentModel = await InternalCreatePlatformPayExecutePaymentRequestAsync(norratecPaymentRequest);

    return executePaymentModel;
  }

  /// <inheritdoc />
  public async Task<Result<string, Error>> TokenizeCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken, int? locationNo = null)
  {
    // Passes the fixed message as the Error for SecureRunAsync; InternalTokenizeCardAsync also
    // returns its own Error results.
    return await SecureRunAsync(() => InternalTokenizeCardAsync(cardModel, cancellationToken, locationNo), new Error( TokenizeCardErrorMessage));
  }

  private async Task<Result<string, Error>> InternalTokenizeCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken, int? locationNo = null)
  {
    var apiUrl = await GetCardConnectApiUrlAsync(cancellationToken, locationNo);

    // An empty URL means the chosen settings source gave none, so no request is sent.
    if (string.IsNullOrEmpty(apiUrl))
    {
      return new Error(TokenizeCardErrorMessage);
    }

    var response = await SendRequestAsync(GetCardConnectCardTokenRequestInfo(apiUrl, cardModel));

    // Cancellation is checked only after the request returns, so a token received after
    // cancellation is discarded as an error.
    if (!response.IsSuccess || cancellationToken.IsCancellationRequested || response.Response.ErrorCode != NoErrorCardConnectErrorCode || string.IsNullOrEmpty(response.Response.Token))
    {
      return new Error($"{TokenizeCardErrorMessage}. {response.Response.Message}");
    }

    return response.Response.Token;
  }

  private async Task<Result<ExecutePaymentModel, Error>> InternalCreatePlatformPayExecutePaymentRequestAsync(NorratecPaymentRequestModel norratecPaymentRequest, int? locationNo = null)
  {
    // The Guard call states the precondition that at least one wallet token is present; when both
    // are set, the Apple Pay token is used below.
    norratecPaymentRequest.Guard(norratecPaymentRequestModel => norratecPaymentRequestModel.ApplePayToken is not null || norratecPaymentRequestModel.GooglePayToken is not null, nameof(norratecPaymentRequest), "Either an ApplePay token or a GooglePay token required");

    // ConvertPaymentInfoToExecutePaymentModelAsync passes no location number, so on that path the
    // URL comes from the loyalty app settings, and the wait cannot be cancelled.
    var apiUrl = await GetCardConnectApiUrlAsync(CancellationToken.None, locationNo);

    // The overload is chosen by the token's type, and the Apple Pay token is checked first.
    var tokenizeResult = norratecPaymentRequest.ApplePayToken is not null ? await SendRequestAsync(GetCardConnectPlatformPayTokenRequestInfo(apiUrl, norratecPaymentRequest.ApplePayToken.Value)) : await SendRequestAsync(GetCardConnectPlatformPayTokenRequestInfo(apiUrl, norratecPaymentRequest.GooglePayToken.Value));

    if (!tokenizeResult.IsSuccess || tokenizeResult.Response.ErrorCode != NoErrorCardConnectErrorCode || string.IsNullOrEmpty(tokenizeResult.Response.Token))
    {
      return new Error(tokenizeResult.Response.Message);
    }

    // The CardConnect token replaces the raw wallet token, and the card type records which wallet
    // produced it, matching the choice made above.
    var cardConnectExecutePaymentModel = new ExecutePaymentModel
    {
      Amount = norratecPaymentRequest.Amount,
      BillingAddress = norratecPaymentRequest.BillingAddress?.ToDto(),
      CreditCardType = norratecPaymentRequest.ApplePayToken.HasValue ? CreditCardType.ApplePay : CreditCardType.GooglePay,
      Token = tokenizeResult.Response.Token,
      SetOrderAsValidatedOnSuccess = true,
      PaymentProvider = PaymentProvider
    };

    return cardConnectExecutePaymentModel;
  }

  private async Task<string> GetCardConnectApiUrlAsync(CancellationToken cancellationToken, int? locationNo = null)
  {
    // Without a location number the URL comes from the assigned loyalty app's default settings; a
    // null app gives an empty string.
    if (locationNo is null)
    {
      var loyaltyApp = await _loyaltyAppAssignment.WaitForLoyaltyAppAsync(cancellationToken);

      return loyaltyApp?.AppSettings.DefaultCardConnectSettings.ApiUrl ?? string.Empty;
    }

    // With a location number, that location's CardConnect settings are fetched; a missing response
    // gives an empty string, which callers checking for it treat as failure.
    var result = await _creditCardService.GetCardConnectSettingsAsync(locationNo.Value, cancellationToken);

    return result.Response?.ApiUrl ?? string.Empty;
  }

  private static PostRequestInfo<CardConnectTokenizationResponse> GetCardConnectCardTokenRequestInfo(string apiUrl, NorratecCardModel card)
  {
    return new PostRequestInfo<CardConnectTokenizationResponse>(GetTokenizationUrl(apiUrl), new CardConnectTokenizationRequest(card.CardNumber, card.SecurityCode, card.ExpirationDate));
  }

  private static PostRequestInfo<CardConnectTokenizationResponse> GetCardConnectPlatformPayTokenRequestInfo(string apiUrl, NorratecApplePayToken applePayToken)
  {
    var applePaymentData = applePayToken.PaymentData.Data;
    var signature = applePayToken.PaymentData.Signature;
    var ephemeralPublicKey = applePayToken.PaymentData.Header.EphemeralPublicKey;
    var transactionId = applePayToken.TransactionIdentifier;
    var header = applePayToken.PaymentData.Header.ApplicationData;
    var publicKeyHash = applePayToken.PaymentData.Header.PublicKeyHash;
    // Apple Pay data is sent as one string: the encrypted data followed by ampersand-separated ec
    // fields for signature, ephemeral key, transaction id, the header's application data under
    // echash, and the public key hash.
    var tokenizationPayload = new CardConnectPlatformPayTokenizationRequest("EC_APPLE_PAY", $"{applePaymentData}&ectype=apple&ecsig={signature}&eckey={ephemeralPublicKey}&ectid={transactionId}&echash={header}&ecpublickeyhash={publicKeyHash}");

    return new PostRequestInfo<CardConnectTokenizationResponse>(GetTokenizationUrl(apiUrl), tokenizationPayload);
  }

  private static PostRequestInfo<CardConnectTokenizationResponse> GetCardConnectPlatformPayTokenRequestInfo(string apiUrl, NorratecGooglePayToken googlePayToken)
  {
    // Google Pay needs no reshaping; its token string is sent as is under the EC_GOOGLE_PAY type.
    var tokenizationPayload = new CardConnectPlatformPayTokenizationRequest("EC_GOOGLE_PAY", googlePayToken.Token);

    return new PostRequestInfo<CardConnectTokenizationResponse>(GetTokenizationUrl(apiUrl), tokenizationPayload);
  }

  private static string GetTokenizationUrl(string apiUrl)
  {
    return $"{apiUrl}{TokenizationEndpoint}";
  }
}
