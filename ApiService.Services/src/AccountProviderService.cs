/*
 * Builds and sends account-provider requests: balance lookup, gift-card validation, gift-card and
 * credit-card top-ups, account validation and order account charges. Each Get...RequestInfo method
 * appends fixed path segments to the inherited BaseUrl and pairs that URL with a typed response
 * and, for POSTs, a body. Each async method hands that object to the inherited request handler and
 * returns its ServiceResult unchanged. ChargeAccountAsync is the only method that inspects the
 * result itself, turning errors and non-success statuses into thrown exceptions.
 */
using ApiService.DTO.AccountProvider;
using ApiService.DTO.Enums;
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;
using MITAREL.Agnostics.Abstractions.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class AccountProviderService : TaskApiServiceBase, IAccountProviderService
    {
        /// <summary>
        /// Path segments shared by several URLs; AccountProvider is the first segment of every URL
        /// here except the order charge.
        /// </summary>
        private const string AccountProvider = "accountProvider";
        private const string TopUp = "topUp";
        private const string GiftCard = "giftCard";
        private const string ValidateAccount = "validateAccount";

        /// <summary>
        /// Used only by ChargeAccountAsync, to record a failure before rethrowing it.
        /// </summary>
        private readonly IMitarelLogger _logger;

        public AccountProviderService(IRequestHandler requestHandler, IMitarelLogger logger, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
            _logger = logger;
        }

        public GetRequestInfo<AccountBalanceCheckResponseModel> GetAccountBalanceRequestInfo(AccountProviderType accountProviderType)
        {
            // Segments are appended in order, giving BaseUrl/accountProvider/accountBalance
            // followed by the provider type; as a GET it carries no body.
            return new GetRequestInfo<AccountBalanceCheckResponseModel>(BaseUrl.AppendPathSegments(AccountProvider, "accountBalance", accountProviderType));
        }

        public PostRequestInfo<ValidateGiftCardResponse> GetValidateGiftCardRequestInfo(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel)
        {
            // Validation and the gift-card top-up in the next method post the same model to
            // sibling endpoints, topUp/validateGiftCard and topUp/giftCard, so one model instance
            // can be validated and then submitted unchanged.
            return new PostRequestInfo<ValidateGiftCardResponse>(BaseUrl.AppendPathSegments(AccountProvider,TopUp, "validateGiftCard"), giftCardAccountTopUpBusinessModel );
        }

        public PostRequestInfo<GiftCardAccountTopUpResponseModel> GetTopUpWithGiftCardRequestInfo(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel)
        {
            return new PostRequestInfo<GiftCardAccountTopUpResponseModel>(BaseUrl.AppendPathSegments(AccountProvider,TopUp, GiftCard), giftCardAccountTopUpBusinessModel );
        }
        
        public PostRequestInfo<ExecuteTransactionResponseModel> GetTopUpWithCreditCardRequestInfo(CreditCardAccountTopUpBusinessModel creditCardAccountTopUpBusinessModel)
        {
            return new PostRequestInfo<ExecuteTransactionResponseModel>(BaseUrl.AppendPathSegments(AccountProvider, TopUp, "creditCard"), creditCardAccountTopUpBusinessModel);
        }

        public PostRequestInfo<ValidateAccountResponseModel> GetValidateAccountRequestInfo(ValidateAccountBusinessModel validateAccountBusinessModel)
        {
            return new PostRequestInfo<ValidateAccountResponseModel>(BaseUrl.AppendPathSegments(AccountProvider, ValidateAccount), validateAccountBusinessModel);
        }

        public PostRequestInfo<AccountChargeResponse> GetChargeAccountRequestInfo(long orderId, AccountChargeRequest accountChargeRequest)
        {
            // This URL is rooted at the order, not at the account provider: for orderId 42 it
            // becomes BaseUrl/onlineOrders/42/accountCharge. Both charge methods build their
            // request here.
            return new PostRequestInfo<AccountChargeResponse>(BaseUrl.AppendPathSegments("onlineOrders", orderId, "accountCharge"), accountChargeRequest);
        }

        public async Task<ServiceResult<AccountBalanceCheckResponseModel>> GetAccountBalanceAsync(AccountProviderType accountProviderType, CancellationToken cancellationToken)
        {
            // Only the balance lookup forwards a cancellation token; the other calls use the
            // handler overload without one.
            return await _requestHandler.ExecuteAsync(GetAccountBalanceRequestInfo(accountProviderType), cancellationToken);
        }

        public async Task<ServiceResult<ValidateGiftCardResponse>> ValidateGiftCardAsync(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel)
        {
            return await _requestHandler.ExecuteAsync(GetValidateGiftCardRequestInfo(giftCardAccountTopUpBusinessModel));
        }

        public async Task<ServiceResult<GiftCardAccountTopUpResponseModel>> TopUpWithGiftCardAsync(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel)
        {
            return await _requestHandler.ExecuteAsync(GetTopUpWithGiftCardRequestInfo(giftCardAccountTopUpBusinessModel));
        }

        public async Task<ServiceResult<ExecuteTransactionResponseModel>> TopUpWithCreditCardAsync(CreditCardAccountTopUpBusinessModel creditCardAccountTopUpBusinessModel)
        {
            return await _requestHandler.ExecuteAsync(GetTopUpWithCreditCardRequestInfo(creditCardAccountTopUpBusinessModel));
        }

        public async Task<ServiceResult<ValidateAccountResponseModel>> ValidateAccountAsync(ValidateAccountBusinessModel validateAccountBusinessModel)
        {
            return await _requestHandler.ExecuteAsync(GetValidateAccountRequestInfo(validateAccountBusinessModel));
        }

        [System.Obsolete("This method supports older version of payment by AccountCharge. For new implementations use ChargeAccountBalanceAsync")]
        public async Task ChargeAccountAsync(long orderId, AccountChargeRequest accountChargeRequest)
        {
            try
            {
                // A handler error comes back inside the result instead of being thrown, so it is
                // rethrown here; a response whose Status is anything but Success also counts as a
                // failure, with the order id and status in the message.
                var response = await _requestHandler.ExecuteAsync(GetChargeAccountRequestInfo(orderId, accountChargeRequest));
                if (response.Exception != null)
                    throw response.Exception;
                if (response.Response.Status != PaymentTransactionStatus.Success)
                    throw new System.Exception($"Account Charge status for order {orderId}: {response.Response.Status}");
            }
            catch (System.Exception e)
            {
                // Any failure, including one thrown by the handler call itself, is logged and then
                // rethrown with a bare throw, which keeps the original stack trace; callers get an
                // exception, never a result.
                _logger.Error(e, null);
                throw;
            }
        }

        public async Task<ServiceResult<AccountChargeResponse>> ChargeAccountBalanceAsync(long orderId, AccountChargeRequest accountChargeRequest)
        {
            // Sends the same request as ChargeAccountAsync but returns the ServiceResult as is,
            // leaving the exception and status checks to the caller.
            return await _requestHandler.ExecuteAsync(GetChargeAccountRequestInfo(orderId, accountChargeRequest));
        }
    }
}
