/*
 * Lists, tokenizes, adds and removes the stored credit cards for the current payment provider.
 * Listing, adding and removing go through the base class's SecureRunAsync, each with its own
 * fallback result; tokenizing calls the payment provider service directly. Adding a card first
 * checks the billing address requirement held in a shared subject. It then tokenizes the card and
 * sends the token with the card's display details to the credit card service. A failure at any
 * step of adding ends in an error result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.Core.Interfaces;
using ApiService.Core.DTO;
using ApiService.Core.Abstractions;
using ApiService.DTO.Enums;
using ApiService.DTO.CreditCard;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Extensions;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services.Subjects;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace BusinessLogic.Services
{
    public class CreditCardBusinessLogic : BaseService, ICreditCardBusinessLogic
    {
        /// <summary>
        /// This message serves both as the SecureRunAsync fallback and as the error when the
        /// service rejects a card.
        /// </summary>
        private const string AddCardErrorMessage = "Couldn't add card.";

        private readonly ICreditCardService _creditCardService;
        private readonly IPaymentProviderService _paymentProviderService;
        /// <summary>
        /// Holds the latest provider requirements; when its Value is null, a billing address is
        /// treated as not required.
        /// </summary>
        private readonly PaymentProviderRequirementsSubject _paymentProviderRequirementsSubject;

        public PaymentProvider PaymentProvider { get; }

        public CreditCardBusinessLogic(
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper internetConnectionHelper,
            IRequestHandler requestHandler,
            ICreditCardService creditCardService,
            IPaymentProviderService paymentProviderService,
            PaymentProviderRequirementsSubject paymentProviderRequirementsSubject)
            : base(logger, internetConnectionHelper, requestHandler)
        {
            _creditCardService = creditCardService;
            _paymentProviderService = paymentProviderService;
            _paymentProviderRequirementsSubject = paymentProviderRequirementsSubject;

            // The provider is read once, at construction.
            PaymentProvider = _paymentProviderService.PaymentProvider;
        }

        public async Task<Result<IEnumerable<CreditCardBusinessModel>, Error>> GetCreditCardsAsync(CancellationToken cancellationToken)
        {
            // The shared Failure result is the fallback, so the caller cannot tell a service
            // failure from a fallback.
            return await base.SecureRunAsync(() => InternalGetCreditCardsAsync(cancellationToken), Result<IEnumerable<CreditCardBusinessModel>, Error>.Failure);
        }

        public Task<Result<string, Error>> TokenizeCardAsync(NorratecCardModel cardModel, int? locationNo, CancellationToken cancellationToken)
        {
            // Arguments are reordered for the service, which takes locationNo last.
            return _paymentProviderService.TokenizeCardAsync(cardModel, cancellationToken, locationNo);
        }

        public async Task<Result<CreditCardBusinessModel, Error>> AddCreditCardAsync(NorratecCardModel cardModel, int? locationNo, CancellationToken cancellationToken)
        {
            // The fallback error is built from the message through an explicit cast to Error.
            return await base.SecureRunAsync(() => InternalAddCreditCardAsync(cardModel, locationNo, cancellationToken), new Result<CreditCardBusinessModel, Error>((Error)AddCardErrorMessage));
        }

        public async Task<bool> RemoveCreditCardAsync(long creditCardId)
        {
            return await base.SecureRunAsync(() => InternalRemoveCreditCardAsync(creditCardId), false);
        }

        private async Task<Result<IEnumerable<CreditCardBusinessModel>, Error>> InternalGetCreditCardsAsync(CancellationToken cancellationToken)
        {
            var result = await _creditCardService.GetCreditCardsAsync(cancellationToken);
            // Cancellation is checked only after the call returns, so a cancelled request yields
            // Failure even when the call succeeded.
            if (!result.IsSuccess || cancellationToken.IsCancellationRequested)
            {
                return Result<IEnumerable<CreditCardBusinessModel>, Error>.Failure;
            }

            // Null Items become an empty read-only list, so a successful result never holds null.
            return new Result<IEnumerable<CreditCardBusinessModel>, Error>(result.Response.Items ?? new List<CreditCardBusinessModel>().AsReadOnly());
        }

        private async Task<Result<CreditCardBusinessModel, Error>> InternalAddCreditCardAsync(NorratecCardModel cardModel, int? locationNo, CancellationToken cancellationToken)
        {
            // Comparing with true treats a null Value or a null flag as not required; the
            // exception is thrown inside the operation that AddCreditCardAsync passes to
            // SecureRunAsync.
            if (_paymentProviderRequirementsSubject.Value?.IsBillingAddressRequired == true && cardModel.BillingAddress == null)
            {
                throw new ArgumentNullException("BillingAddress");
            }
    
            var tokenizeCardAsyncResult = await TokenizeCardAsync(cardModel, locationNo, cancellationToken);
            if (tokenizeCardAsyncResult.IsFailure)
            {
                // A tokenization error is returned as is, and no add request is sent.
                return tokenizeCardAsyncResult.Error;
            }
    
            // The service receives the token from tokenization plus the card's display details,
            // not the card model itself.
            var result = await _creditCardService.AddCreditCardAsync(new CreatePaymentAccountCommand()
            {
                Token = tokenizeCardAsyncResult.Data,
                PaymentProvider = _paymentProviderService.PaymentProvider,
                ExpirationDate = cardModel.ExpirationDate,
                CardType = cardModel.CreditCardType,
                NiceName = cardModel.DisplayCardNumber,
                BillingAddress = cardModel.BillingAddress?.ToDto()
            });
    
            // Any service failure is replaced by the generic message, so the service's own error
            // is not passed on.
            return !result.IsSuccess ? new Error(AddCardErrorMessage) : result.Response;
        }

        private async Task<bool> InternalRemoveCreditCardAsync(long creditCardId)
        {
            var resultState = await _creditCardService.RemoveCreditCardAsync(creditCardId);
            // Removal counts only when both the call and the response's own IsSuccess flag report
            // success.
            return resultState.IsSuccess && resultState.Response.IsSuccess;
        }
    }
}
