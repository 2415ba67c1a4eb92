/*
 * Tokenizes a card through Windcave in a fixed order. It loads the Windcave settings for a
 * location or the default ones, posts a card-validation request to the settings URL and inspects
 * the returned links for an error callback. If a 3-D Secure link is present, it runs that
 * authentication before asking the session status for the resulting card id. Platform-pay payments
 * need no tokenization here: the request is only mapped to an ExecutePaymentModel and marked with
 * this provider. Public methods run their work through the inherited SecureRunAsync.
 */
using ApiService.Common.Extensions;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.Windcave;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using ApiService.Services.Subjects;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Extensions;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Flow;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BusinessLogic.Services.PaymentProviders
{
    public class WindcavePaymentProviderService : BaseService, IPaymentProviderService
    {
        private const string TokenizeCardErrorMessage = "Couldn't tokenize card.";

        private readonly ICreditCardService _creditCardService;
        private readonly LoyaltyAppSubject _loyaltyAppSubject;
        private readonly ICreditCardSecureHandler _creditCardSecureHandler;

        public PaymentProvider PaymentProvider { get; } = PaymentProvider.Windcave;

        public WindcavePaymentProviderService(ILogger logger,
            INorratecInternetConnectionHelper internetConnectionHelper,
            IRequestHandler requestHandler,
            ICreditCardService creditCardService,
            LoyaltyAppSubject loyaltyAppSubject,
            ICreditCardSecureHandler creditCardSecureHandler) : base(logger, internetConnectionHelper, requestHandler)
        {
            _creditCardService = creditCardService;
            _loyaltyAppSubject = loyaltyAppSubject;
            _creditCardSecureHandler = creditCardSecureHandler;
        }

        public async Task<Result<ExecutePaymentModel, Error>> CreatePlatformPayExecutePaymentRequestAsync(NorratecPaymentRequestModel norratecPaymentRequest, int? locationNo = null)
        {
            return await SecureRunAsync(async () =>
            {
                return await InternalCreatePlatformPayExecutePaymentRequestAsync(norratecPaymentRequest);
            }, null);
        }

        public async Task<Result<string, Error>> TokenizeCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken, int? locationNo = null)
        {
            return await SecureRunAsync(async () =>
            {
                return await InternalTokenizeCardAsync(cardModel, cancellationToken, locationNo);
            }, new(new(TokenizeCardErrorMessage)));
        }

        public async Task<Result<string, Error>> InternalTokenizeCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken, int? locationNo = null)
        {
            // With a location number the settings are read per location, otherwise the default
            // Windcave settings are used.
            var windcaveSettingsResult = locationNo.HasValue ?
                await _creditCardService.GetWindcaveSettingsAsync(locationNo.Value, cancellationToken):
                await _creditCardService.GetWindcaveSettingsAsync(cancellationToken);

            if (!windcaveSettingsResult.IsSuccess || cancellationToken.IsCancellationRequested)
            {
                return new Error(TokenizeCardErrorMessage);
            }

            // The settings URL is the target of the validation POST itself; no endpoint path is
            // appended.
            var validateRequestInfo = GetValidateWindcaveCardRequestInfo(windcaveSettingsResult.Response.Url, cardModel);
            var getValidateWindcaveCardResult = await SendRequestAsync(validateRequestInfo);

            // Read synchronously from the subject's current value, so a loyalty app must already
            // have been published before tokenization.
            var paymentExpressTokenizationErrorCallbackUrl = _loyaltyAppSubject.Value.AppSettings.PaymentExpressTokenizationErrorCalbackUrl;
            if (!getValidateWindcaveCardResult.IsSuccess
                || getValidateWindcaveCardResult.Response.Links.IsNullOrEmpty()
                || getValidateWindcaveCardResult.Response.Links.Any(link => link.Url.Contains(paymentExpressTokenizationErrorCallbackUrl))
                || cancellationToken.IsCancellationRequested)
            {
                return new Result<string, Error>(new Error(TokenizeCardErrorMessage));
            }

            // A link with the rel "3DSecure" means the card needs authentication before the
            // session can yield a card id.
            var authenticationLink = getValidateWindcaveCardResult.Response.Links.FirstOrDefault(link => link.Rel is "3DSecure");
            if (!string.IsNullOrEmpty(authenticationLink?.Url))
            {
                // The handler's outcome is not inspected; the session status below decides
                // success.
                await _creditCardSecureHandler.HandleAsync(authenticationLink.Url, cancellationToken);
            }

            // The session id from the validation response identifies the result to poll for.
            return await GetSessionStatusAsync(getValidateWindcaveCardResult.Response.Id, cancellationToken);
        }

        private async Task<Result<ExecutePaymentModel, Error>> InternalCreatePlatformPayExecutePaymentRequestAsync(NorratecPaymentRequestModel norratecPaymentRequest)
        {
            var executePaymentModel = norratecPaymentRequest.ToDtoExecutePaymentModel();
            // The same two settings the CardConnect service applies to its platform-pay model.
            executePaymentModel.SetOrderAsValidatedOnSuccess = true;
            executePaymentModel.PaymentProvider = PaymentProvider;

            // Nothing here is asynchronous; the finished result is wrapped with Task.FromResult to
            // fit the async signature.
            return await Task.FromResult(new Result<ExecutePaymentModel, Error>(executePaymentModel));
        }

        private async Task<Result<string, Error>> GetSessionStatusAsync(string sessionId, CancellationToken cancellationToken)
        {
            var serviceResult = await _creditCardService.GetWindcaveSessionStatusAsync(sessionId, cancellationToken);
            if (!serviceResult.IsSuccess || cancellationToken.IsCancellationRequested)
            {
                return new Error("Couldn't get tokenization result.");
            }

            // The card id of the session is the token handed back to the caller.
            return serviceResult.Response.CardId;
        }

        private static PostRequestInfo<WindcaveTransactionResponse> GetValidateWindcaveCardRequestInfo(string paymentUrlAddress, NorratecCardModel cardModel)
        {
            var request = new WindcaveValidateCardRequestModel
            {
                Card = new WindcaveValidateCardModel
                {
                    CardNumber = cardModel.CardNumber,
                    DateExpiryMonth = cardModel.ExpirationDate.Month.ToString("D2"),
                    DateExpiryYear = (cardModel.ExpirationDate.Year - 2000).ToString(),
                    Cvc2 = cardModel.SecurityCode
                },
            };

            return new PostRequestInfo<WindcaveTransactionResponse>(paymentUrlAddress, request);
        }
    }
}
