/*
 * Exposes gift card validation and top-up to the app by forwarding each call to the API account
 * provider service and reducing its response to a balance or a success flag. Each public method
 * runs its internal counterpart through SecureRunAsync from BaseService and also passes a value of
 * the same return type. Both requests are built the same way, with account provider type TASK and
 * a null fourth argument.
 */
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.AccountProvider;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using ApiService.DTO.Enums;

namespace SolbeLio.CoreModule.Services
{
    public class SolbeLioAccountProviderService : BaseService, ISolbeLioAccountProviderService
    {
        private readonly IAccountProviderService _accountProviderService;

        public SolbeLioAccountProviderService(
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper internetConnectionHelper,
            IRequestHandler requestHandler,
            IAccountProviderService accountProviderService)
            : base(logger, internetConnectionHelper, requestHandler)
        {
            _accountProviderService = accountProviderService;
        }

        public async Task<SolbeLioValidateGiftCardResponse?> ValidateGiftCardAsync(string cardNumber, string securityCode)
        {
            // The lambda defers the request until SecureRunAsync invokes it; the second argument
            // is a response whose balance is null.
            return await SecureRunAsync(
                () => InternalValidateGiftCardAsync(cardNumber, securityCode),
                new SolbeLioValidateGiftCardResponse(null));
        }

        public async Task<bool> TopUpWithGiftCardAsync(string cardNumber, string securityCode)
        {
            return await SecureRunAsync(
                () => InternalTopUpWithGiftCardAsync(cardNumber, securityCode),
                false);
        }

        private async Task<SolbeLioValidateGiftCardResponse> InternalValidateGiftCardAsync(string cardNumber, string securityCode)
        {
            var response = await _accountProviderService.ValidateGiftCardAsync(new GiftCardAccountTopUpBusinessModel(cardNumber, securityCode, AccountProviderType.TASK, null));

            // Balance is read through a null-conditional, so a missing Response yields a result
            // with a null balance instead of throwing.
            var response2 = new SolbeLioValidateGiftCardResponse(response.Response?.Balance);

            return response2;
        }

        private async Task<bool> InternalTopUpWithGiftCardAsync(string cardNumber, string securityCode)
        {
            var response = await _accountProviderService.TopUpWithGiftCardAsync(new GiftCardAccountTopUpBusinessModel(cardNumber, securityCode, AccountProviderType.TASK, null));

            // A missing Response makes the lifted value null, which is not equal to true, so that
            // case counts as failure.
            return response.Response?.IsSuccess == true;
        }
    }
}
