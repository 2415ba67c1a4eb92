/*
 * Tops up an account with a credit card and reports whether the resulting payment transaction
 * finished successfully. The public method hands the internal one to the base class's
 * SecureRunAsync with false as its fallback result. The internal method sends the top-up to the
 * account provider service, then asks the payment business logic about the transaction id that the
 * service returns. The answer is true only when both steps succeed.
 */
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.Core.Interfaces;
using ApiService.Core.Abstractions;
using ApiService.DTO.AccountProvider;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace BusinessLogic.Services
{
    public class AccountProviderBusinessLogic : BaseService, IAccountProviderBusinessLogic
    {
        private readonly IPaymentBusinessLogic _paymentBusinessLogic;
        private readonly IAccountProviderService _accountProviderService;

        public AccountProviderBusinessLogic(
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper internetConnectionHelper,
            IRequestHandler requestHandler,
            IPaymentBusinessLogic paymentBusinessLogic,
            IAccountProviderService accountProviderService)
            : base(logger, internetConnectionHelper, requestHandler)
        {
            _paymentBusinessLogic = paymentBusinessLogic;
            _accountProviderService = accountProviderService;
        }

        [System.Obsolete("Please use the TopUpWithCardAsync from the IPaymentBusinessLogic instead")]
        public async Task<bool> TopUpAsync(CreditCardAccountTopUpBusinessModel payload)
        {
            // False is the fallback value given to SecureRunAsync, so callers always get a plain
            // boolean rather than a service result.
            return await base.SecureRunAsync(() => InternalTopUpWithCreditCardAsync(payload), false);
        }

        private async Task<bool> InternalTopUpWithCreditCardAsync(CreditCardAccountTopUpBusinessModel payload)
        {
            var serviceResult = await _accountProviderService.TopUpWithCreditCardAsync(payload);
            // If the top-up request fails, the method returns false here and never asks about the
            // transaction.
            if (!serviceResult.IsSuccess)
            {
                return false;
            }

            // A successful top-up request is not enough: the result is whether the payment logic
            // reports the returned transaction as finished successfully.
            return await _paymentBusinessLogic.IsTransactionFinishedSuccessfullyAsync(serviceResult.Response.TransactionId);
        }
    }
}
