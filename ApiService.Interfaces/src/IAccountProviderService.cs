/*
 * Defines the account-provider operations in two matching forms. A Get...RequestInfo method
 * returns a request description typed by the response model, and an async method returns that same
 * model wrapped in ServiceResult. Balance checks, gift-card validation and top-up, credit-card
 * top-up, account validation and charging each follow this pairing. Only the balance check, the
 * one GET, accepts a CancellationToken.
 */
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.AccountProvider;
using ApiService.DTO.Enums;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface IAccountProviderService
    {
        GetRequestInfo<AccountBalanceCheckResponseModel> GetAccountBalanceRequestInfo(AccountProviderType accountProviderType);
        PostRequestInfo<ValidateGiftCardResponse> GetValidateGiftCardRequestInfo(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel);
        PostRequestInfo<GiftCardAccountTopUpResponseModel> GetTopUpWithGiftCardRequestInfo(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel);
        PostRequestInfo<ExecuteTransactionResponseModel> GetTopUpWithCreditCardRequestInfo(CreditCardAccountTopUpBusinessModel creditCardAccountTopUpBusinessModel);
        PostRequestInfo<ValidateAccountResponseModel> GetValidateAccountRequestInfo(ValidateAccountBusinessModel validateAccountBusinessModel);
        /// <summary>
        /// The order id is passed separately from the AccountChargeRequest body, the same split
        /// that both charge methods below use.
        /// </summary>
        PostRequestInfo<AccountChargeResponse> GetChargeAccountRequestInfo(long orderId, AccountChargeRequest accountChargeRequest);
        Task<ServiceResult<AccountBalanceCheckResponseModel>> GetAccountBalanceAsync(AccountProviderType accountProviderType, CancellationToken cancellationToken);
        Task<ServiceResult<ValidateGiftCardResponse>> ValidateGiftCardAsync(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel);
        Task<ServiceResult<GiftCardAccountTopUpResponseModel>> TopUpWithGiftCardAsync(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel);
        Task<ServiceResult<ExecuteTransactionResponseModel>> TopUpWithCreditCardAsync(CreditCardAccountTopUpBusinessModel creditCardAccountTopUpBusinessModel);
        Task<ServiceResult<ValidateAccountResponseModel>> ValidateAccountAsync(ValidateAccountBusinessModel validateAccountBusinessModel);

        /// <summary>
        /// Unlike its replacement, this returns a bare Task, so callers get no ServiceResult or
        /// AccountChargeResponse back. Only ChargeAccountBalanceAsync matches the response type of
        /// GetChargeAccountRequestInfo.
        /// </summary>
        [System.Obsolete("This method supports older version of payment by AccountCharge. For new implementations use ChargeAccountBalanceAsync")]
        Task ChargeAccountAsync(long orderId, AccountChargeRequest accountChargeRequest);
        Task<ServiceResult<AccountChargeResponse>> ChargeAccountBalanceAsync(long orderId, AccountChargeRequest accountChargeRequest);
    }
}
