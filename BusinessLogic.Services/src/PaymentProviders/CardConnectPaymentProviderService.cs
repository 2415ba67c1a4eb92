/*
 * Obtains CardConnect tokens, either for a raw card or for an Apple Pay or Google Pay token, by
 * posting to the tokenization endpoint under a CardConnect API URL. The URL comes from
 * per-location settings when a location number is given, or otherwise from the default settings of
 * the loyalty app. Each public method hands its internal counterpart to the inherited
 * SecureRunAsync together with a fallback error built from a fixed message. The platform-pay path
 * turns the returned token into an ExecutePaymentModel that the caller sends on to execute the
 * payment.
 */
using ApiService.Common.Extensions;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.CardConnect;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Extensions;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Flow;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Interfaces.Models.PlatformPay;
using NORRATEC.Logging.Abstractions;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BusinessLogic.Services.PaymentProviders
{
    public class CardConnectPaymentProviderService : BaseService, IPaymentProviderService
    {
        /// <summary>
        /// A tokenization response counts as successful only when its error code equals this value
        /// and it also carries a non-empty token.
        /// </summary>
        private const int NoErrorCardConnectErrorCode = 0;
        private const string TokenizationEndpoint = "/cardsecure/api/v1/ccn/tokenize";

        private const string TokenizeCardErrorMessage = "Couldn't tokenize card.";
        private const string CreateExecutePaymentRequestErrorMessage = "Execute Payment Request creation failed.";

        private readonly ICreditCardService _creditCardService;
        private readonly ILoyaltyAppAssignment _loyaltyAppAssignment;

        /// <summary>
        /// Also written onto every ExecutePaymentModel built here, so later steps know which
        /// provider produced the token.
        /// </summary>
        public PaymentProvider PaymentProvider { get; } = PaymentProvider.CardConnect;

        public CardConnectPaymentProviderService(ILogger logger,
            INorratecInternetConnectionHelper internetConnectionHelper,
            IRequestHandler requestHandler,
            ICreditCardService creditCardService,
            ILoyaltyAppAssignment loyaltyAppAssignment) : base(logger, internetConnectionHelper, requestHandler)
        {
            _creditCardService = creditCardService;
            _loyaltyAppAssignment = loyaltyAppAssignment;
        }

        public async Task<Result<ExecutePaymentModel, Error>> CreatePlatformPayExecutePaymentRequestAsync(NorratecPaymentRequestModel norratecPaymentRequest, int? locationNo = null)
        {
            return await SecureRunAsync(async () =>
            {
                return await InternalCreatePlatformPayExecutePaymentRequestAsync(norratecPaymentRequest, locationNo);
            }, new(new(CreateExecutePaymentRequestErrorMessage)));
        }

        public async Task<Result<string, Error>> TokenizeCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken, int? locationNo = null)
        {
            return await SecureRunAsync(async () =>
            {
                return await InternalTokenizeCardAsync(cardModel, cancellationToken, locationNo);
            }, new(new(TokenizeCardErrorMessage)));
        }

        private async Task<Result<string, Error>> InternalTokenizeCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken, int? locationNo = null)
        {
            // The cancellation token is used only while the URL is looked up; the tokenization
            // request below is sent without it.
            var apiUrl = await GetCardConnectApiUrlAsync(cancellationToken, locationNo);
            // An empty URL means no settings were found (the lookup maps missing settings to an
            // empty string), so the request is not attempted.
            if (string.IsNullOrEmpty(apiUrl))
            {
                return new Error(TokenizeCardErrorMessage);
            }

            var serviceResult = await SendRequestAsync<CardConnectTokenizationResponse>(GetCardConnectCardTokenRequestInfo(apiUrl, cardModel));
            // Cancellation is checked after the response has arrived, so a token issued by a
            // request that completed is still discarded as an error if the caller cancelled
            // meanwhile.
            if (!serviceResult.IsSuccess || cancellationToken.IsCancellationRequested || serviceResult.Response.ErrorCode != NoErrorCardConnectErrorCode || string.IsNullOrEmpty(serviceResult.Response.Token))
            {
                // Appends the provider's message to the fixed text, giving for example "Couldn't
                // tokenize card.. Invalid card" when the message is "Invalid card".
                return new Error($"{TokenizeCardErrorMessage}. {serviceResult.Response.Message}");
            }

            return serviceResult.Response.Token;
        }

        private async Task<Result<ExecutePaymentModel, Error>> InternalCreatePlatformPayExecutePaymentRequestAsync(NorratecPaymentRequestModel norratecPaymentRequest, int? locationNo = null)
        {
            // The guard requires at least one of the two wallet tokens; when both are present, the
            // Apple Pay token wins here and in the card type set below.
            norratecPaymentRequest.Guard(x => x.ApplePayToken.HasValue || x.GooglePayToken.HasValue, nameof(norratecPaymentRequest), "Either an ApplePay token or a GooglePay token required");

            // Always called with CancellationToken.None, because this path takes no cancellation
            // token from the caller.
            var apiUrl = await GetCardConnectApiUrlAsync(CancellationToken.None, locationNo);
            var serviceResult = norratecPaymentRequest.ApplePayToken.HasValue
                ? await SendRequestAsync<CardConnectTokenizationResponse>(GetCardConnectPlatformPayTokenRequestInfo(apiUrl, norratecPaymentRequest.ApplePayToken.Value))
                : await SendRequestAsync<CardConnectTokenizationResponse>(GetCardConnectPlatformPayTokenRequestInfo(apiUrl, norratecPaymentRequest.GooglePayToken.Value));

            if (!serviceResult.IsSuccess || serviceResult.Response.ErrorCode != NoErrorCardConnectErrorCode || string.IsNullOrEmpty(serviceResult.Response.Token))
            {
                // Unlike card tokenization, the error carries only the provider's message, without
                // the fixed prefix.
                return new Error(serviceResult.Response.Message);
            }

            var cardConnectTokenId = serviceResult.Response.Token;
            return new ExecutePaymentModel
            {
                Amount = norratecPaymentRequest.Amount,
                BillingAddress = norratecPaymentRequest.BillingAddress?.ToDto(),
                CreditCardType = norratecPaymentRequest.ApplePayToken.HasValue ? CreditCardType.ApplePayToken : CreditCardType.GooglePayToken,
                Token = cardConnectTokenId,
                SetOrderAsValidatedOnSuccess = true,
                PaymentProvider = PaymentProvider
            };
        }

        /// <summary>
        /// A null locationNo selects the loyalty app's default CardConnect settings, waiting for
        /// the app to become available; otherwise the settings for that location are fetched.
        /// Either way, a missing app, missing settings or missing URL gives an empty string rather
        /// than null.
        /// </summary>
        private async Task<string> GetCardConnectApiUrlAsync(CancellationToken cancellationToken, int? locationNo = null)
        {
            if (locationNo is null)
            {
                return (await _loyaltyAppAssignment.WaitForLoyaltyAppAsync(cancellationToken))?.AppSettings.DefaultCardConnectSettings.ApiUrl ?? string.Empty;
            }
            return (await _creditCardService.GetCardConnectSettingsAsync(locationNo.Value, cancellationToken)).Response?.ApiUrl ?? string.Empty;
        }

        private static PostRequestInfo<CardConnectTokenizationResponse> GetCardConnectCardTokenRequestInfo(string apiUrl, NorratecCardModel card)
        {
            // The body carries the card number, security code and expiration date as given, with
            // no checks of its own.
            return new PostRequestInfo<CardConnectTokenizationResponse>(GetTokenizationUrl(apiUrl), new CardConnectTokenizationRequest(
                card.CardNumber, card.SecurityCode, card.ExpirationDate));
        }

        private static PostRequestInfo<CardConnectTokenizationResponse> GetCardConnectPlatformPayTokenRequestInfo(string apiUrl, NorratecApplePayToken applePayToken)
        {
            var data = applePayToken.PaymentData.Data;
            var signature = applePayToken.PaymentData.Signature;
            var ephemeralPublicKey = applePayToken.PaymentData.Header.EphemeralPublicKey;
            var transactionIdentifier = applePayToken.TransactionIdentifier;
            var applicationData = applePayToken.PaymentData.Header.ApplicationData;
            var publicKeyHash = applePayToken.PaymentData.Header.PublicKeyHash;

            // Appends the Apple Pay header fields to the encrypted data as ampersand-separated
            // pairs, for example
            // "X&ectype=apple&ecsig=S&eckey=K&ectid=T&echash=A&ecpublickeyhash=H" for data X.
            var applepayWithAdditionalDataAsBase64 = $"{data}&ectype=apple&ecsig={signature}&eckey={ephemeralPublicKey}&ectid={transactionIdentifier}&echash={applicationData}&ecpublickeyhash={publicKeyHash}";
            // "EC_APPLE_PAY" tags the payload type so that the same tokenization endpoint accepts
            // the combined wallet string.
            return new PostRequestInfo<CardConnectTokenizationResponse>(GetTokenizationUrl(apiUrl), new CardConnectPlatformPayTokenizationRequest("EC_APPLE_PAY", applepayWithAdditionalDataAsBase64));
        }

        private static PostRequestInfo<CardConnectTokenizationResponse> GetCardConnectPlatformPayTokenRequestInfo(string apiUrl, NorratecGooglePayToken googlePayToken)
        {
            // The Google Pay raw data is forwarded unchanged under the "EC_GOOGLE_PAY" type tag.
            var request = new CardConnectPlatformPayTokenizationRequest("EC_GOOGLE_PAY", googlePayToken.RawData);
            return new PostRequestInfo<CardConnectTokenizationResponse>(GetTokenizationUrl(apiUrl), request);
        }

        private static string GetTokenizationUrl(string apiUrl) => apiUrl + TokenizationEndpoint;
    }
}
