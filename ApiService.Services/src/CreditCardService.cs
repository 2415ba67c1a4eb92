/*
 * Builds and sends the member's stored card requests, online order payment, and the settings and
 * session requests for two card processors. BaseUrl is not overridden, so every path starts from
 * the inherited base and is assembled from the segment constants below. Each Get...RequestInfo
 * method returns a descriptor with the URL, the optional body and the expected response type, and
 * each async method awaits _requestHandler.ExecuteAsync on its matching builder's result. Read
 * operations accept a cancellation token; the operations that post or delete do not.
 */
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.CardConnect;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.CreditCard.Windcave;

namespace ApiService.Services
{
    public class CreditCardService : TaskApiServiceBase, ICreditCardService
    {
        /// <summary>
        /// Path segments shared by the routes below; the casing of each constant is exactly what is
        /// placed in the URL.
        /// </summary>
        private const string Members = "members";
        private const string My = "my";
        private const string CreditCards = "creditCards";
        private const string OnlineOrders = "OnlineOrders";
        private const string Payments = "payments";
        private const string Settings = "settings";
        private const string PaymentExpress = "paymentExpress";
        private const string AjaxPost = "ajaxPost";
        private const string Session = "session";

        public CreditCardService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
        }

        /// <summary>
        /// The list, add and remove routes share the path members/my/creditCards; GET lists, POST
        /// adds, and DELETE with a trailing card id removes.
        /// </summary>
        public GetRequestInfo<PaginatedList<CreditCardBusinessModel>> GetCreditCardsRequestInfo()
        {
            return new GetRequestInfo<PaginatedList<CreditCardBusinessModel>>(BaseUrl.AppendPathSegments(
                Members,
                My,
                CreditCards
            ));
        }

        public PostRequestInfo<CreditCardBusinessModel> GetAddCreditCardRequestInfo(CreatePaymentAccountCommand createPaymentAccountCommand)
        {
            return new PostRequestInfo<CreditCardBusinessModel>(BaseUrl.AppendPathSegments(Members, My, CreditCards), createPaymentAccountCommand);
        }

        /// <summary>
        /// The card id is appended as a segment; cardId 7 gives base/members/my/creditCards/7.
        /// </summary>
        public DeleteRequestInfo<CreditCardRemoveResponse> GetRemoveCreditCardRequestInfo(long cardId)
        {
            return new DeleteRequestInfo<CreditCardRemoveResponse>(BaseUrl.AppendPathSegments(Members, My, CreditCards, cardId));
        }
        
        /// <summary>
        /// The order id sits between the OnlineOrders segment and pay; order 15 gives
        /// base/OnlineOrders/15/pay, with the payment model as the body.
        /// </summary>
        public PostRequestInfo<PaymentResponse> GetPayRequestInfo(long onlineOrderId, ExecutePaymentModel executePaymentModel)
        {
            return new PostRequestInfo<PaymentResponse>(
                BaseUrl.AppendPathSegments(
                    OnlineOrders,
                    onlineOrderId,
                    "pay"
                ),
                executePaymentModel
            );
        }

        /// <summary>
        /// Card processor settings are keyed by location; locationNo 3 gives
        /// base/payments/cardConnect/settings/3.
        /// </summary>
        public GetRequestInfo<CardConnectSettingsResponse> GetCardConnectSettingsRequestInfo(int locationNo)
        {
            return new GetRequestInfo<CardConnectSettingsResponse>(
                BaseUrl.AppendPathSegments(
                    Payments,
                    "cardConnect",
                    Settings,
                    locationNo
                )
            );
        }

        /// <summary>
        /// A transaction's status is read straight under payments by its Guid, formatted as its
        /// standard text form.
        /// </summary>
        public GetRequestInfo<TransactionStatusResponse> GetTransactionStatusRequestInfo(Guid transactionId)
        {
            return new GetRequestInfo<TransactionStatusResponse>(
                BaseUrl.AppendPathSegments(
                    Payments,
                    transactionId
                )
            );
        }

        /// <summary>
        /// Uses the same path as the session POST below but with GET, and puts the session id in
        /// the query string rather than the path.
        /// </summary>
        public GetRequestInfo<WindcaveSessionResponse> GetWindcaveSessionStatusRequestInfo(string sessionId, int? locationNo)
        {
            Url baseUrl = BaseUrl.AppendPathSegments(
                Payments,
                PaymentExpress,
                Session
            )
                .SetQueryParam("sessionId", sessionId);
            // locationNo is optional: when null, the URL carries only sessionId; when 4, it also
            // gets locationNo=4.
            if (locationNo != null)
            {
                // The return value is not reassigned because Flurl's Url methods change the
                // instance they are called on, so the parameter lands on baseUrl itself.
                baseUrl.SetQueryParam("locationNo", locationNo.Value);
            }
            return new GetRequestInfo<WindcaveSessionResponse>(
                baseUrl
            );
        }

        /// <summary>
        /// POSTs the purchase session request to payments/paymentExpress/session; the overload of
        /// GetWindcaveSettingsRequestInfo taking the same request type builds an identical
        /// descriptor.
        /// </summary>
        public PostRequestInfo<WindcavePurchaseSessionSettings> GetWindcaveSessionRequestInfo(WindcavePurchaseSessionRequest sessionRequest)
        {
            return new PostRequestInfo<WindcavePurchaseSessionSettings>(
                BaseUrl.AppendPathSegments(
                    Payments,
                    PaymentExpress,
                    Session
                ),
                sessionRequest
            );
        }

        /// <summary>
        /// Deprecated settings lookup without a location, resolving to
        /// base/payments/paymentExpress/settings/ajaxPost.
        /// </summary>
        [Obsolete("Please use GetWindcaveSessionRequestInfo instead")]
        public GetRequestInfo<WindcaveSettings> GetWindcaveSettingsRequestInfo()
        {
            return new GetRequestInfo<WindcaveSettings>(
                BaseUrl.AppendPathSegments(
                    Payments,
                    PaymentExpress,
                    Settings,
                    AjaxPost
                )
            );
        }

        /// <summary>
        /// Unlike the overload above, this puts the location before ajaxPost; locationNo 3 gives
        /// base/payments/paymentExpress/settings/3/ajaxPost.
        /// </summary>
        [Obsolete("Please use GetWindcaveSessionRequestInfo instead")]
        public GetRequestInfo<WindcaveSettings> GetWindcaveSettingsRequestInfo(int locationNo)
        {
            return new GetRequestInfo<WindcaveSettings>(
                BaseUrl.AppendPathSegments(
                    Payments,
                    PaymentExpress,
                    Settings,
                    locationNo,
                    AjaxPost
                )
            );
        }

        /// <summary>
        /// Same URL, verb, body and response type as GetWindcaveSessionRequestInfo, so both names
        /// return the same session settings.
        /// </summary>
        public PostRequestInfo<WindcavePurchaseSessionSettings> GetWindcaveSettingsRequestInfo(WindcavePurchaseSessionRequest purchaseSessionRequest)
        {
            return new PostRequestInfo<WindcavePurchaseSessionSettings>(
                BaseUrl.AppendPathSegments(
                    Payments,
                    PaymentExpress,
                    Session
                ),
                purchaseSessionRequest
            );
        }

        /// <summary>
        /// Reads the member's cards as a paginated list; no paging parameters are added to the URL
        /// here.
        /// </summary>
        public async Task<ServiceResult<PaginatedList<CreditCardBusinessModel>>> GetCreditCardsAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetCreditCardsRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<CreditCardBusinessModel>> AddCreditCardAsync(CreatePaymentAccountCommand createPaymentAccountCommand)
        {
            return await _requestHandler.ExecuteAsync(GetAddCreditCardRequestInfo(createPaymentAccountCommand));
        }

        public async Task<ServiceResult<CreditCardRemoveResponse>> RemoveCreditCardAsync(long cardId)
        {
            return await _requestHandler.ExecuteAsync(GetRemoveCreditCardRequestInfo(cardId));
        }

        /// <summary>
        /// Forwards both the order id and the payment model to the builder; no cancellation token
        /// is passed, so the handler's default applies.
        /// </summary>
        public async Task<ServiceResult<PaymentResponse>> PayAsync(long onlineOrderId, ExecutePaymentModel executePaymentModel)
        {
            return await _requestHandler.ExecuteAsync(GetPayRequestInfo(onlineOrderId, executePaymentModel));
        }
        
        public async Task<ServiceResult<CardConnectSettingsResponse>> GetCardConnectSettingsAsync(int locationNo, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetCardConnectSettingsRequestInfo(locationNo), cancellationToken);
        }

        public async Task<ServiceResult<TransactionStatusResponse>> GetTransactionStatusAsync(Guid transactionId, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetTransactionStatusRequestInfo(transactionId), cancellationToken);
        }

        /// <summary>
        /// A null locationNo is passed on unchanged and is left out of the query by the builder.
        /// </summary>
        public async Task<ServiceResult<WindcaveSessionResponse>> GetWindcaveSessionStatusAsync(string sessionId, int? locationNo, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetWindcaveSessionStatusRequestInfo(sessionId, locationNo), cancellationToken);
        }

        public async Task<ServiceResult<WindcavePurchaseSessionSettings>> GetWindcaveSessionAsync(WindcavePurchaseSessionRequest sessionRequest)
        {
            return await _requestHandler.ExecuteAsync(GetWindcaveSessionRequestInfo(sessionRequest));
        }

        [Obsolete("Please use GetWindcaveSessionAsync instead")]
        public async Task<ServiceResult<WindcaveSettings>> GetWindcaveSettingsAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetWindcaveSettingsRequestInfo(), cancellationToken);
        }
        [Obsolete("Please use GetWindcaveSessionAsync instead")]
        public async Task<ServiceResult<WindcaveSettings>> GetWindcaveSettingsAsync(int locationNo, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetWindcaveSettingsRequestInfo(locationNo), cancellationToken);
        }

        /// <summary>
        /// Non-obsolete overload: the request type decides that this goes to the session route
        /// rather than the deprecated settings routes.
        /// </summary>
        public async Task<ServiceResult<WindcavePurchaseSessionSettings>> GetWindcaveSettingsAsync(
            WindcavePurchaseSessionRequest purchaseSessionRequest)
        {
            return await _requestHandler.ExecuteAsync(GetWindcaveSettingsRequestInfo(purchaseSessionRequest));
        }
    }
}
