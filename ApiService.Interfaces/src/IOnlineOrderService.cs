/*
 * Declares the online order operations as pairs: a method returning a request-info object typed by
 * the expected payload (GetRequestInfo, PostRequestInfo, PutRequestInfo or PatchRequestInfo), and
 * an async method returning a Task of ServiceResult with the same payload type. Each async method
 * has a request-info counterpart with the same parameters apart from the token, so changing one
 * signature usually means changing its partner. Async methods whose counterpart is a
 * GetRequestInfo take a CancellationToken. Those paired with Post, Put or Patch request info take
 * none.
 */
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface IOnlineOrderService
    {
        GetRequestInfo<PaginatedList<OnlineOrderDetailedBusinessModel>> GetOnlineOrdersRequestInfo(OnlineOrderRequestArgs requestArgs);
        GetRequestInfo<OnlineOrderDetailedBusinessModel> GetOnlineOrderRequestInfo(long id);
        /// <summary>
        /// Defaults on interface members come from the declaration the call binds to. A caller
        /// holding this interface therefore gets sendNotification true when it omits the argument,
        /// whatever default an implementation declares. The same holds for CancelOnlineOrderAsync.
        /// </summary>
        PatchRequestInfo<bool> GetCancelOnlineOrderRequestInfo(long id, bool sendNotification = true);
        GetRequestInfo<OnlineOrderStatus> GetOnlineOrderStatusRequestInfo(long id);
        PostRequestInfo<OnlineOrderBusinessModel> GetCreateOnlineOrderRequestInfo(OnlineOrderBusinessModel model);
        GetRequestInfo<PaginatedList<ProductAccrualRateModel>> GetProductAccrualRateRequestInfo(int locationNo, IEnumerable<long> plu);
        GetRequestInfo<decimal> GetProductRedemptionRateRequestInfo(int locationNo);
        PutRequestInfo<bool> GetUpdateOnlineOrderRequestInfo(OnlineOrderBusinessModel model);
        /// <summary>
        /// dateToCheck is an optional nullable date, so omitting it passes null.
        /// </summary>
        GetRequestInfo<int> GetOnlineOrderMinimumPickupTimeRequestInfo(int locationNo, DateTime? dateToCheck = null);
        GetRequestInfo<OnlineOrderingStatus> GetOnlineOrderingStatusRequestInfo(int locationNo);
        GetRequestInfo<IEnumerable<OrderType>> GetOrderTypesRequestInfo();
        PostRequestInfo<bool> GetSendOrderConfirmationEmailRequestInfo(long onlineOrderId);
        PostRequestInfo<bool> GetSendOnlineOrderReceiptEmailRequestInfo(long onlineOrderId);
        /// <summary>
        /// Both points flags default to false, so a call that passes only the order leaves both
        /// off.
        /// </summary>
        PostRequestInfo<OnlineOrderBusinessModel> GetRecalculateOrderRequestInfo(OnlineOrderBusinessModel order, bool shouldCalculatePoints = false, bool shouldCalculatePointsToAccrue = false);
        /// <summary>
        /// Overloaded by arity with the version that also takes a PayByPointsCommandModel. This one
        /// yields a sequence of PointsRedeemedModel and pairs with PayByPointsAsync.
        /// </summary>
        PostRequestInfo<IEnumerable<PointsRedeemedModel>> GetPayByPointsRequestInfo(long orderId);
        /// <summary>
        /// Pairs with PayByPointsNewAsync, not PayByPointsAsync, and yields a single
        /// PayByPointsResponseModel.
        /// </summary>
        PostRequestInfo<PayByPointsResponseModel> GetPayByPointsRequestInfo(long orderId, PayByPointsCommandModel command);
        /// <summary>
        /// plu is optional and defaults to null when omitted.
        /// </summary>
        PostRequestInfo<IEnumerable<MenuFlowUpsellModel>> GetUpsellsOptionsRequestInfo(OnlineOrderBusinessModel order, long? plu = null);
        PostRequestInfo<OnlineOrderBusinessModel> GetRequestDiscountDollarsRequestInfo(DiscountDollarsRequest request);
        PostRequestInfo<OnlineOrderBusinessModel> GetRequestPointsRedemptionRequestInfo(RequestPointsRedemptionRequest request);
        PostRequestInfo<DeliveryRequestResponseModel> GetCreateDeliveryRequestInfo(long orderId, CreateDeliveryRequestModel request);
        GetRequestInfo<OnlineOrderStatusTrackingResponse> GetOnlineOrdersStatusTrackingRequestInfo(long orderId);
        PostRequestInfo<OnlineOrderBusinessModel> GetQuoteDeliveryRequestInfo(QuoteDeliveryRequestModel requestModel);
        PostRequestInfo<string> GetPaidLocallyRequestInfo(long orderId, LocalPaymentModel localPaymentModel);
        PutRequestInfo<bool> GetInsertReceiptNotificationDetailsRequestInfo(long onlineOrderId, IEnumerable<OnlineOrderReceiptNotificationDetailsCommand> notificationDetails);
        PostRequestInfo<OnlineOrderBusinessModel> GetRefundOnlineOrderItemsRequestInfo(RefundOnlineOrderItemsCommand requestModel);
        GetRequestInfo<PaginatedList<ActiveOnlineOrdersModel>> GetActiveOnlineOrdersRequestInfo(ActiveOnlineOrdersRequestModel request);
        PostRequestInfo<OnlineOrderBusinessModel> GetConfirmPreparationTimeRequestInfo(OnlineOrderBusinessModel order);
        /// <summary>
        /// sendToRecalculate and includePromoMenuflows both default to false.
        /// </summary>
        PostRequestInfo<OnlineOrderBusinessModel> GetCalculateMenuFlowsRequestInfo(OnlineOrderBusinessModel order, bool sendToRecalculate = false, bool includePromoMenuflows = false);
        PostRequestInfo<PaymentDetailsResponse> GetExternalPaymentDetailsRequestInfo(long onlineOrderId);
        PostRequestInfo<bool> GetSendMessageOnArrivalRequestInfo(long onlineOrderId, KmsMessage kmsMessage);
        /// <summary>
        /// Lacks the RequestInfo suffix but follows the same pattern and pairs with the Guid
        /// overload of GetOnlineOrderAsync. Its parameter is spelled includeFinalised while the
        /// async method uses includeFinalized, so a named argument must match whichever method is
        /// called.
        /// </summary>
        GetRequestInfo<OnlineOrderDetailedBusinessModel> GetOnlineOrderByAccessToken(Guid accessToken, bool includeFinalised = true);
        /// <summary>
        /// Also lacks the suffix. It pairs with GetTransactionHistoryAsync.
        /// </summary>
        GetRequestInfo<TransactionHistoryModel> GetTransactionHistory(Guid accessToken);
        PostRequestInfo<CalculatePointsRedmeptionModel> GetCalculatePointsRedemptionRequestInfo(CalculatePointsRedemptionCommand command);

        Task<ServiceResult<PaginatedList<OnlineOrderDetailedBusinessModel>>> GetOnlineOrdersAsync(OnlineOrderRequestArgs requestArgs, CancellationToken cancellationToken);
        Task<ServiceResult<OnlineOrderDetailedBusinessModel>> GetOnlineOrderAsync(long id, CancellationToken cancellationToken);
        Task<ServiceResult<bool>> CancelOnlineOrderAsync(long id, bool sendNotification = true);
        Task<ServiceResult<OnlineOrderStatus>> GetOnlineOrderStatusAsync(long id, CancellationToken cancellationToken);
        Task<ServiceResult<OnlineOrderBusinessModel>> CreateOnlineOrderAsync(OnlineOrderBusinessModel model);
        Task<ServiceResult<PaginatedList<ProductAccrualRateModel>>> GetProductAccrualRateAsync(int locationNo, IEnumerable<long> plu, CancellationToken cancellationToken);
        Task<ServiceResult<decimal>> GetProductRedemptionRateAsync(int locationNo, CancellationToken cancellationToken);
        Task<ServiceResult<bool>> UpdateOnlineOrderAsync(OnlineOrderBusinessModel model);
        /// <summary>
        /// The required token must sit before dateToCheck because optional parameters have to come
        /// last. Positional callers therefore pass the token second.
        /// </summary>
        Task<ServiceResult<int>> GetOnlineOrderMinimumPickupTimeAsync(int locationNo, CancellationToken cancellationToken, DateTime? dateToCheck = null);
        Task<ServiceResult<OnlineOrderingStatus>> GetOnlineOrderingStatusAsync(int locationNo, CancellationToken cancellationToken);
        Task<ServiceResult<IEnumerable<OrderType>>> GetOrderTypesAsync(CancellationToken cancellationToken);
        Task<ServiceResult<bool>> SendOrderConfirmationEmailAsync(long onlineOrderId);
        Task<ServiceResult<bool>> SendOnlineOrderReceiptEmailAsync(long onlineOrderId);
        Task<ServiceResult<bool>> SendMessageOnArrivalAsync(long onlineOrderId, KmsMessage kmsMessage);
        Task<ServiceResult<OnlineOrderBusinessModel>> RecalculateOrderAsync(OnlineOrderBusinessModel order, bool shouldCalculatePoints = false, bool shouldCalculatePointsToAccrue = false);
        Task<ServiceResult<IEnumerable<PointsRedeemedModel>>> PayByPointsAsync(long orderId);
        Task<ServiceResult<PayByPointsResponseModel>> PayByPointsNewAsync(long orderId, PayByPointsCommandModel command);
        Task<ServiceResult<IEnumerable<MenuFlowUpsellModel>>> GetUpsellsOptionsAsync(OnlineOrderBusinessModel order, long? plu = null);
        /// <summary>
        /// The parameter is named order here but request on GetRequestDiscountDollarsRequestInfo,
        /// which matters only for named arguments.
        /// </summary>
        Task<ServiceResult<OnlineOrderBusinessModel>> RequestDiscountDollarsAsync(DiscountDollarsRequest order);
        Task<ServiceResult<OnlineOrderBusinessModel>> RequestPointsRedemptionAsync(RequestPointsRedemptionRequest request);
        Task<ServiceResult<OnlineOrderBusinessModel>> ConfirmPreparationTimeAsync(OnlineOrderBusinessModel order);
        Task<ServiceResult<DeliveryRequestResponseModel>> GetCreateDeliveryAsync(long orderId, CreateDeliveryRequestModel request);
        Task<ServiceResult<OnlineOrderStatusTrackingResponse>> GetOnlineOrdersStatusTrackingAsync(long orderId, CancellationToken cancellationToken);
        Task<ServiceResult<OnlineOrderBusinessModel>> GetQuoteDeliveryAsync(QuoteDeliveryRequestModel requestModel);
        Task<ServiceResult<string>> SetOrderAsPaidLocallyAsync(long orderId, LocalPaymentModel localPaymentModel);
        Task<ServiceResult<bool>> InsertReceiptNotificationDetailsAsync(long onlineOrderId, IEnumerable<OnlineOrderReceiptNotificationDetailsCommand> notificationDetails);
        /// <summary>
        /// Named requestDto here and requestModel on the request-info method.
        /// </summary>
        Task<ServiceResult<OnlineOrderBusinessModel>> RefundOnlineOrderItemsAsync(RefundOnlineOrderItemsCommand requestDto);
        Task<ServiceResult<PaginatedList<ActiveOnlineOrdersModel>>> GetActiveOnlineOrdersAsync(ActiveOnlineOrdersRequestModel request, CancellationToken cancellationToken);
        Task<ServiceResult<OnlineOrderBusinessModel>> GetCalculateMenuFlowsAsync(OnlineOrderBusinessModel order, bool sendToRecalculate = false, bool includePromoMenuflows = false);
        Task<ServiceResult<PaymentDetailsResponse>> GetExternalPaymentDetailsAsync(long onlineOrderId);
        Task<ServiceResult<TransactionHistoryModel>> GetTransactionHistoryAsync(Guid accessToken, CancellationToken cancellationToken);
        /// <summary>
        /// Overloads GetOnlineOrderAsync(long, CancellationToken), and the first argument's type,
        /// Guid or long, picks the overload. The default new CancellationToken() is equivalent to
        /// CancellationToken.None and never signals, so a caller that omits it cannot cancel the
        /// call.
        /// </summary>
        Task<ServiceResult<OnlineOrderDetailedBusinessModel>> GetOnlineOrderAsync(Guid accessToken, bool includeFinalized = true, CancellationToken cancellationToken = new CancellationToken());
        Task<ServiceResult<CalculatePointsRedmeptionModel>> CalculatePointsRedemptionAsync(CalculatePointsRedemptionCommand command);
    }
}
