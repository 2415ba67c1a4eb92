/*
 * Declares stored-card management, payment and gateway-setup operations, pairing each request-info
 * builder with an async call whose ServiceResult carries the same model. Cards are listed, added
 * by CreatePaymentAccountCommand and removed by id, and payments target an online order id.
 * CardConnect settings are fetched per location. Windcave uses a POSTed purchase session whose
 * status is read by session id. Every GET-backed call accepts a CancellationToken, and the POST
 * and DELETE calls do not.
 */
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.CardConnect;
using ApiService.DTO.CreditCard.Windcave;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface ICreditCardService
    {
        /// <summary>
        /// Core.DTO resolves to ApiService.Core.DTO by namespace lookup, as no using names it.
        /// </summary>
        GetRequestInfo<Core.DTO.PaginatedList<CreditCardBusinessModel>> GetCreditCardsRequestInfo();
        PostRequestInfo<CreditCardBusinessModel> GetAddCreditCardRequestInfo(CreatePaymentAccountCommand createPaymentAccountCommand);
        DeleteRequestInfo<CreditCardRemoveResponse> GetRemoveCreditCardRequestInfo(long cardId);
        PostRequestInfo<PaymentResponse> GetPayRequestInfo(long onlineOrderId, ExecutePaymentModel executePaymentModel);
        GetRequestInfo<CardConnectSettingsResponse> GetCardConnectSettingsRequestInfo(int locationNo);
        GetRequestInfo<TransactionStatusResponse> GetTransactionStatusRequestInfo(Guid transactionId);
        PostRequestInfo<WindcavePurchaseSessionSettings> GetWindcaveSessionRequestInfo(WindcavePurchaseSessionRequest sessionRequest);
        /// <summary>
        /// Here locationNo is nullable, unlike the required location number for CardConnect
        /// settings, so a caller may pass null and give only a session id.
        /// </summary>
        GetRequestInfo<WindcaveSessionResponse> GetWindcaveSessionStatusRequestInfo(string sessionId, int? locationNo);
        [Obsolete("Please use GetWindcaveSessionRequestInfo instead")]
        GetRequestInfo<WindcaveSettings> GetWindcaveSettingsRequestInfo();
        [Obsolete("Please use GetWindcaveSessionRequestInfo instead")]
        GetRequestInfo<WindcaveSettings> GetWindcaveSettingsRequestInfo(int locationNo);
        /// <summary>
        /// This is the only non-obsolete overload of this name. It is a POST taking a
        /// purchase-session request, and it yields the same WindcavePurchaseSessionSettings as
        /// GetWindcaveSessionRequestInfo.
        /// </summary>
        PostRequestInfo<WindcavePurchaseSessionSettings> GetWindcaveSettingsRequestInfo(WindcavePurchaseSessionRequest purchaseSessionRequest);

        Task<ServiceResult<Core.DTO.PaginatedList<CreditCardBusinessModel>>> GetCreditCardsAsync(CancellationToken cancellationToken);
        Task<ServiceResult<CreditCardBusinessModel>> AddCreditCardAsync(CreatePaymentAccountCommand createPaymentAccountCommand);
        Task<ServiceResult<CreditCardRemoveResponse>> RemoveCreditCardAsync(long cardId);
        Task<ServiceResult<PaymentResponse>> PayAsync(long onlineOrderId, ExecutePaymentModel executePaymentModel);
        Task<ServiceResult<CardConnectSettingsResponse>> GetCardConnectSettingsAsync(int locationNo, CancellationToken cancellationToken);
        Task<ServiceResult<TransactionStatusResponse>> GetTransactionStatusAsync(Guid transactionId, CancellationToken cancellationToken);
        Task<ServiceResult<WindcaveSessionResponse>> GetWindcaveSessionStatusAsync(string sessionId, int? locationNo, CancellationToken cancellationToken);
        Task<ServiceResult<WindcavePurchaseSessionSettings>> GetWindcaveSessionAsync(WindcavePurchaseSessionRequest sessionRequest);
        [Obsolete("Please use GetWindcaveSessionAsync instead")]
        Task<ServiceResult<WindcaveSettings>> GetWindcaveSettingsAsync(CancellationToken cancellationToken);
        [Obsolete("Please use GetWindcaveSessionAsync instead")]
        Task<ServiceResult<WindcaveSettings>> GetWindcaveSettingsAsync(int locationNo, CancellationToken cancellationToken);
        /// <summary>
        /// This is the async twin of the non-obsolete settings overload, and like the other
        /// POST-based calls it takes no CancellationToken.
        /// </summary>
        Task<ServiceResult<WindcavePurchaseSessionSettings>> GetWindcaveSettingsAsync(WindcavePurchaseSessionRequest purchaseSessionRequest);
    }
}
