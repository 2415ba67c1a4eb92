/*
 * Builds HTTP request descriptions for the online order endpoints and sends them through the
 * shared request handler. Each builder starts from BaseUrl, appends path segments and query
 * parameters, and wraps the URL in a Get, Post, Put or Patch request info. Any body goes in the
 * same request info, which is typed by the response it expects. Each async method builds one such
 * descriptor and awaits _requestHandler.ExecuteAsync on it, returning the ServiceResult unchanged.
 * The class declares no mutable fields of its own, so its calls need no particular order.
 */
using ApiService.Core.Interfaces;
using ApiService.DTO.OnlineOrder;
using ApiService.Interfaces;
using ApiService.Services.Base;
using ApiService.Core.Models;
using System.Collections.Generic;
using ApiService.Core.Extensions;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.Enums;
using System;
using ApiService.Core.DTO;
using ApiService.Common.DTO;
using ApiService.DTO.OnlineOrder.MessageOnArrival;

namespace ApiService.Services
{
    /// <summary>
    /// Builders and executors mostly come in pairs. A builder returns a request info without
    /// sending anything, and because the builders are public a caller can also pass one to a
    /// handler directly; the matching async method builds and sends in a single step.
    /// </summary>
    public class OnlineOrderService : TaskApiServiceBase, IOnlineOrderService
    {
        /// <summary>
        /// Segment shared by nearly every route. The member order list puts members/my in front of
        /// it, and the accrual-rate route uses members/my without it.
        /// </summary>
        private const string OnlineOrders = "onlineOrders";
        /// <summary>
        /// Members and My are only ever appended together and in that order, which gives the path
        /// prefix members/my.
        /// </summary>
        private const string Members = "members";
        private const string My = "my";

        /// <summary>
        /// Both dependencies go straight to the base class; the _requestHandler and BaseUrl used
        /// below come from there.
        /// </summary>
        public OnlineOrderService(IRequestHandler requestHandler, IAppAuthModel appAuthModel)
            : base(requestHandler, appAuthModel)
        {
        }

        /// <summary>
        /// Lists orders at members/my/onlineOrders. Location numbers and statuses go in as
        /// collection parameters, the four date bounds and the same-app flag as single parameters,
        /// and page number and size come last. Every field is read from requestArgs, so a null
        /// argument throws NullReferenceException before any request exists.
        /// </summary>
        public GetRequestInfo<PaginatedList<OnlineOrderDetailedBusinessModel>> GetOnlineOrdersRequestInfo(OnlineOrderRequestArgs requestArgs)
        {
            return new GetRequestInfo<PaginatedList<OnlineOrderDetailedBusinessModel>>(BaseUrl

                 .AppendPathSegments(Members, My, OnlineOrders)
                 .SetCollectionQueryParam("locationNo", requestArgs.LocationNo)
                 .SetCollectionQueryParam("statuses", requestArgs.Status)
                 .SetQueryParam("datePlacedBefore", requestArgs.DatePlacedBefore)
                 .SetQueryParam("datePlacedAfter", requestArgs.DatePlacedAfter)
                 .SetQueryParam("pickupDateBefore", requestArgs.PickupDateBefore)
                 .SetQueryParam("pickupDateAfter", requestArgs.PickupDateAfter)
                 .SetQueryParam("includeSameAppOrdersOnly", requestArgs.IncludeSameAppOrdersOnly)
                 .SetPagingArgsQueryParam(requestArgs.PageNo, requestArgs.PageSize));
        }

        /// <summary>
        /// Fetches one order by its numeric id at onlineOrders/{id}. GetOnlineOrderByAccessToken
        /// puts a Guid in the same position of the path instead.
        /// </summary>
        public GetRequestInfo<OnlineOrderDetailedBusinessModel> GetOnlineOrderRequestInfo(long id)
        {
            return new GetRequestInfo<OnlineOrderDetailedBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, id));
        }


        /// <summary>
        /// Cancels with a PATCH to onlineOrders/{id}/cancel. The flag is converted with
        /// bool.ToString, so the value is the text True or False with a capital first letter, set
        /// with isEncoded false. The other boolean flags in this class are handed to SetQueryParam
        /// as bools instead.
        /// </summary>
        public PatchRequestInfo<bool> GetCancelOnlineOrderRequestInfo(long id, bool sendNotification)
        {
            return new PatchRequestInfo<bool>(BaseUrl
                .AppendPathSegments(OnlineOrders, id, "cancel")
                .SetQueryParam("sendNotification", sendNotification.ToString(), isEncoded: false));
        }

        /// <summary>
        /// Reads only the order's status from onlineOrders/{id}/status, typed as OnlineOrderStatus
        /// rather than the detailed order model.
        /// </summary>
        public GetRequestInfo<OnlineOrderStatus> GetOnlineOrderStatusRequestInfo(long id)
        {
            return new GetRequestInfo<OnlineOrderStatus>(BaseUrl
                .AppendPathSegments(OnlineOrders, id, "status"));
        }

        /// <summary>
        /// Uses the order's access token, not its numeric id, as the path segment:
        /// onlineOrders/{accessToken}/TransactionHistory.
        /// </summary>
        public GetRequestInfo<TransactionHistoryModel> GetTransactionHistory(Guid accessToken)
        {
            return new GetRequestInfo<TransactionHistoryModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, accessToken, "TransactionHistory"));
        }

        /// <summary>
        /// Looks up an order by access token at onlineOrders/{accessToken}. The query key sent is
        /// includeFinalized, spelled with a z, although the parameter is spelled with an s; the
        /// flag defaults to true.
        /// </summary>
        public GetRequestInfo<OnlineOrderDetailedBusinessModel> GetOnlineOrderByAccessToken(Guid accessToken, bool includeFinalised = true)
        {
            return new GetRequestInfo<OnlineOrderDetailedBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, accessToken)
                .SetQueryParam("includeFinalized", includeFinalised));
        }

        /// <summary>
        /// Create and update post to the same onlineOrders URL with the whole model as the body.
        /// This one is a POST that reads back the order model, while
        /// GetUpdateOnlineOrderRequestInfo is a PUT that reads back a bool.
        /// </summary>
        public PostRequestInfo<OnlineOrderBusinessModel> GetCreateOnlineOrderRequestInfo(OnlineOrderBusinessModel model)
        {
            return new PostRequestInfo<OnlineOrderBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders), model);
        }

        /// <summary>
        /// Accrual rates sit under members/my/pointsAccrualRate/{locationNo}, and every PLU in plu
        /// is passed through SetCollectionQueryParam. For location 12 the path ends in
        /// pointsAccrualRate/12, with the PLUs in the query.
        /// </summary>
        public GetRequestInfo<PaginatedList<ProductAccrualRateModel>> GetProductAccrualRateRequestInfo(int locationNo, IEnumerable<long> plu)
        {
            return new GetRequestInfo<PaginatedList<ProductAccrualRateModel>>(BaseUrl
                .AppendPathSegments(Members, My, "pointsAccrualRate", locationNo)
                .SetCollectionQueryParam("plu", plu));
        }

        /// <summary>
        /// Redemption rate for one location at onlineOrders/points/{locationNo}/redemptionRate,
        /// read back as a single decimal.
        /// </summary>
        public GetRequestInfo<decimal> GetProductRedemptionRateRequestInfo(int locationNo)
        {
            return new GetRequestInfo<decimal>(BaseUrl
                .AppendPathSegments(OnlineOrders, "points", locationNo, "redemptionRate"));
        }

        /// <summary>
        /// PUT counterpart of the create builder. It reports the outcome as a bool rather than
        /// returning the stored order.
        /// </summary>
        public PutRequestInfo<bool> GetUpdateOnlineOrderRequestInfo(OnlineOrderBusinessModel model)
        {
            return new PutRequestInfo<bool>(BaseUrl
                .AppendPathSegments(OnlineOrders), model);
        }

        /// <summary>
        /// Minimum pickup time for a location, read back as an int. When dateToCheck is null the
        /// null-conditional operator yields null and no date is formatted. Otherwise the date
        /// becomes text through ToUrlParameter(false) and is set with isEncoded false, which is the
        /// third positional argument.
        /// </summary>
        public GetRequestInfo<int> GetOnlineOrderMinimumPickupTimeRequestInfo(int locationNo, DateTime? dateToCheck = null)
        {
            return new GetRequestInfo<int>(BaseUrl
                          .AppendPathSegments(OnlineOrders, "pickupTime", locationNo)
                          .SetQueryParam("dateToCheck", dateToCheck?.ToUrlParameter(false), false));
        }

        /// <summary>
        /// Reports whether a location is taking online orders. As in the pickupTime route, the
        /// location number comes after the fixed segment, whereas the order routes put the id
        /// first.
        /// </summary>
        public GetRequestInfo<OnlineOrderingStatus> GetOnlineOrderingStatusRequestInfo(int locationNo)
        {
            return new GetRequestInfo<OnlineOrderingStatus>(BaseUrl
                .AppendPathSegments(OnlineOrders, "onlineOrderingStatus", locationNo));
        }

        /// <summary>
        /// Takes no input and builds the same onlineOrders/orderTypes URL on every call.
        /// </summary>
        public GetRequestInfo<IEnumerable<OrderType>> GetOrderTypesRequestInfo()
        {
            return new GetRequestInfo<IEnumerable<OrderType>>(BaseUrl
                .AppendPathSegments(OnlineOrders, "orderTypes"));
        }

        /// <summary>
        /// The order id travels in the POST body, wrapped in a request model set through an object
        /// initializer, rather than in the path as on the order-specific routes.
        /// </summary>
        public PostRequestInfo<bool> GetSendOrderConfirmationEmailRequestInfo(long onlineOrderId)
        {
            return new PostRequestInfo<bool>(BaseUrl
                .AppendPathSegments(OnlineOrders, "sendOrderConfirmationEmail"), new OnlineOrderEmailConfirmationRequestModel
                {
                    OnlineOrderId = onlineOrderId
                });
        }

        /// <summary>
        /// Same shape as the confirmation email call, except that the body model receives the id
        /// through its constructor.
        /// </summary>
        public PostRequestInfo<bool> GetSendOnlineOrderReceiptEmailRequestInfo(long onlineOrderId)
        {
            return new PostRequestInfo<bool>(BaseUrl
                .AppendPathSegments(OnlineOrders, "sendOnlineOrderReceiptEmail"), new OnlineOrderEmailReceiptRequestModel(onlineOrderId));
        }

        /// <summary>
        /// Posts the order as the body to onlineOrders/Recalculate. Both point flags are set on
        /// every call, so a call that keeps the defaults still sends each of them as false.
        /// </summary>
        public PostRequestInfo<OnlineOrderBusinessModel> GetRecalculateOrderRequestInfo(OnlineOrderBusinessModel order, bool shouldCalculatePoints = false, bool shouldCalculatePointsToAccrue = false)
        {
            return new PostRequestInfo<OnlineOrderBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, "Recalculate")
                .SetQueryParam("shouldCalculatePoints", shouldCalculatePoints)
                .SetQueryParam("shouldCalculatePointsToAccrue", shouldCalculatePointsToAccrue), order);
        }

        /// <summary>
        /// POSTs a null body to onlineOrders/{orderId}/payByPoints and reads back a list of
        /// redeemed points. The overload below targets the identical URL, but it sends a command
        /// and expects a PayByPointsResponseModel; body and response type are the only differences.
        /// </summary>
        public PostRequestInfo<IEnumerable<PointsRedeemedModel>> GetPayByPointsRequestInfo(long orderId)
        {
            return new PostRequestInfo<IEnumerable<PointsRedeemedModel>>(BaseUrl
                .AppendPathSegments(OnlineOrders, orderId, "payByPoints"), null);
        }

        public PostRequestInfo<PayByPointsResponseModel> GetPayByPointsRequestInfo(long orderId, PayByPointsCommandModel command)
        {
            return new PostRequestInfo<PayByPointsResponseModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, orderId, "payByPoints"), command);
        }

        /// <summary>
        /// Upsell options are requested with the full order as the body. plu is passed to
        /// SetQueryParam as given, including when it is null.
        /// </summary>
        public PostRequestInfo<IEnumerable<MenuFlowUpsellModel>> GetUpsellsOptionsRequestInfo(OnlineOrderBusinessModel order, long? plu = null)
        {
            return new PostRequestInfo<IEnumerable<MenuFlowUpsellModel>>(BaseUrl
                .AppendPathSegments(OnlineOrders, "upsells")
                .SetQueryParam("plu", plu), order);
        }

        /// <summary>
        /// Posts the discount request to onlineOrders/requestDiscountDollars and reads back an
        /// OnlineOrderBusinessModel, the same response type as the points redemption request below.
        /// </summary>
        public PostRequestInfo<OnlineOrderBusinessModel> GetRequestDiscountDollarsRequestInfo(DiscountDollarsRequest request)
        {
            return new PostRequestInfo<OnlineOrderBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, "requestDiscountDollars"), request);
        }

        /// <summary>
        /// Same pattern as the discount dollars builder, posting to
        /// onlineOrders/requestPointsRedemption.
        /// </summary>
        public PostRequestInfo<OnlineOrderBusinessModel> GetRequestPointsRedemptionRequestInfo(RequestPointsRedemptionRequest request)
        {
            return new PostRequestInfo<OnlineOrderBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, "requestPointsRedemption"), request);
        }

        /// <summary>
        /// Creates a delivery for an existing order. The id goes in the path,
        /// onlineOrders/{orderId}/CreateDelivery, and the delivery details go in the body.
        /// </summary>
        public PostRequestInfo<DeliveryRequestResponseModel> GetCreateDeliveryRequestInfo(
            long orderId,
            CreateDeliveryRequestModel request)
        {
            return new PostRequestInfo<DeliveryRequestResponseModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, orderId, "CreateDelivery"), request);
        }

        /// <summary>
        /// Tracking data for one order at onlineOrders/{orderId}/StatusTracking, using GET with no
        /// body.
        /// </summary>
        public GetRequestInfo<OnlineOrderStatusTrackingResponse> GetOnlineOrdersStatusTrackingRequestInfo(long orderId)
        {
            return new GetRequestInfo<OnlineOrderStatusTrackingResponse>(BaseUrl
                .AppendPathSegments(OnlineOrders, orderId, "StatusTracking"));
        }

        /// <summary>
        /// A delivery quote carries no order id in the path; all of its input is in the request
        /// model, and the reply is typed as the order model.
        /// </summary>
        public PostRequestInfo<OnlineOrderBusinessModel> GetQuoteDeliveryRequestInfo(QuoteDeliveryRequestModel requestModel)
        {
            return new PostRequestInfo<OnlineOrderBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, "QuoteDelivery"), requestModel);
        }

        /// <summary>
        /// Posts the whole order to onlineOrders/ConfirmPreparationTime and reads back the order
        /// model.
        /// </summary>
        public PostRequestInfo<OnlineOrderBusinessModel> GetConfirmPreparationTimeRequestInfo(OnlineOrderBusinessModel order)
        {
            return new PostRequestInfo<OnlineOrderBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, "ConfirmPreparationTime"), order);
        }

        /// <summary>
        /// Marks an order as paid locally, with the id in the path and the payment details in the
        /// body; the reply is read as a plain string rather than a model.
        /// </summary>
        public PostRequestInfo<string> GetPaidLocallyRequestInfo(long orderId, LocalPaymentModel localPaymentModel)
        {
            return new PostRequestInfo<string>(BaseUrl
                .AppendPathSegments(OnlineOrders, orderId,"paidLocally"), localPaymentModel);
        }

        /// <summary>
        /// Refund details go entirely in the command body, and the updated order comes back as the
        /// order model.
        /// </summary>
        public PostRequestInfo<OnlineOrderBusinessModel> GetRefundOnlineOrderItemsRequestInfo(RefundOnlineOrderItemsCommand requestModel)
        {
            return new PostRequestInfo<OnlineOrderBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, "RefundOnlineOrderItems"), requestModel);
        }

        /// <summary>
        /// A PUT whose body is a collection: all of the order's notification details go in one
        /// request to onlineOrders/{onlineOrderId}/InsertReceiptNotificationDetails.
        /// </summary>
        public PutRequestInfo<bool> GetInsertReceiptNotificationDetailsRequestInfo(long onlineOrderId, IEnumerable<OnlineOrderReceiptNotificationDetailsCommand> notificationDetails)
        {
            return new PutRequestInfo<bool>(BaseUrl
                .AppendPathSegments(OnlineOrders, onlineOrderId, "InsertReceiptNotificationDetails"), notificationDetails);
        }

        /// <summary>
        /// Active orders listing. refundOrders is fixed to false on every call, and the other
        /// filters come from request. request.PagingArgs is dereferenced for page number and size,
        /// so a null PagingArgs throws NullReferenceException while the URL is still being built.
        /// </summary>
        public GetRequestInfo<PaginatedList<ActiveOnlineOrdersModel>> GetActiveOnlineOrdersRequestInfo(ActiveOnlineOrdersRequestModel request)
        {
            return new GetRequestInfo<PaginatedList<ActiveOnlineOrdersModel>>(BaseUrl
                .AppendPathSegments(OnlineOrders, "ActiveOnlineOrders")
                .SetCollectionQueryParam("locationNo", request.LocationNumbers)
                .SetQueryParam("saleName", request.SaleName)
                .SetQueryParam("orderId", request.OrderId)
                .SetQueryParam("deviceId", request.DeviceId)
                .SetQueryParam("clerkId", request.ClerkId)
                .SetQueryParam("refundOrders", false)
                .SetCollectionQueryParam("statuses", request.Statuses)
                .SetPagingArgsQueryParam(request.PagingArgs.PageNo, request.PagingArgs.PageSize));
        }

        /// <summary>
        /// Posts the order to onlineOrders/calculateMenuflows. Both flags default to false and are
        /// set on the query on every call.
        /// </summary>
        public PostRequestInfo<OnlineOrderBusinessModel> GetCalculateMenuFlowsRequestInfo(OnlineOrderBusinessModel order, bool sendToRecalculate = false, bool includePromoMenuflows = false)
        {
            return new PostRequestInfo<OnlineOrderBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, "calculateMenuflows")
                .SetQueryParam("sendToRecalculate", sendToRecalculate)
                .SetQueryParam("includePromoMenuflows", includePromoMenuflows), order);
        }

        /// <summary>
        /// POST with a null body; the order id in onlineOrders/{onlineOrderId}/PaymentDetails is
        /// the only input.
        /// </summary>
        public PostRequestInfo<PaymentDetailsResponse> GetExternalPaymentDetailsRequestInfo(long onlineOrderId)
        {
            return new PostRequestInfo<PaymentDetailsResponse>(BaseUrl
                .AppendPathSegments(OnlineOrders, onlineOrderId, "PaymentDetails"), null);
        }

        /// <summary>
        /// Sends the KmsMessage as the body to onlineOrders/{onlineOrderId}/message and reads back
        /// a bool.
        /// </summary>
        public PostRequestInfo<bool> GetSendMessageOnArrivalRequestInfo(long onlineOrderId, KmsMessage kmsMessage)
        {
            return new PostRequestInfo<bool>(BaseUrl
                .AppendPathSegments(OnlineOrders, onlineOrderId, "message"), kmsMessage);
        }

        /// <summary>
        /// Posts the command to onlineOrders/calculatePointsRedemption, with the response typed as
        /// CalculatePointsRedmeptionModel.
        /// </summary>
        public PostRequestInfo<CalculatePointsRedmeptionModel> GetCalculatePointsRedemptionRequestInfo(CalculatePointsRedemptionCommand command)
        {
            return new PostRequestInfo<CalculatePointsRedmeptionModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, "calculatePointsRedemption"), command);
        }

        /// <summary>
        /// The only executor that names its result type explicitly, as
        /// ExecuteAsync&lt;OnlineOrderBusinessModel&gt;; the others let it be inferred from the
        /// request info. No cancellation token is passed.
        /// </summary>
        public async Task<ServiceResult<OnlineOrderBusinessModel>> RefundOnlineOrderItemsAsync(RefundOnlineOrderItemsCommand requestDto)
        {
            return await _requestHandler.ExecuteAsync<OnlineOrderBusinessModel>(GetRefundOnlineOrderItemsRequestInfo(requestDto));
        }

        /// <summary>
        /// Read calls like this one forward the caller's cancellation token to ExecuteAsync. The
        /// calls that change an order, such as cancel, create, update and refund, pass none.
        /// </summary>
        public async Task<ServiceResult<PaginatedList<OnlineOrderDetailedBusinessModel>>> GetOnlineOrdersAsync(OnlineOrderRequestArgs requestArgs,
           CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetOnlineOrdersRequestInfo(requestArgs), cancellationToken);
        }


        public async Task<ServiceResult<OnlineOrderDetailedBusinessModel>> GetOnlineOrderAsync(long id,
           CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetOnlineOrderRequestInfo(id), cancellationToken);
        }


        /// <summary>
        /// This overload is chosen by a Guid argument. includeFinalized defaults to true here too,
        /// and it goes out as the includeFinalized query key.
        /// </summary>
        public async Task<ServiceResult<OnlineOrderDetailedBusinessModel>>
            GetOnlineOrderAsync(Guid accessToken, bool includeFinalized = true, CancellationToken cancellationToken = default)
        {
            return await _requestHandler.ExecuteAsync(GetOnlineOrderByAccessToken(accessToken, includeFinalized), cancellationToken);
        }

        public async Task<ServiceResult<TransactionHistoryModel>>
           GetTransactionHistoryAsync(Guid accessToken, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetTransactionHistory(accessToken), cancellationToken);
        }


        /// <summary>
        /// sendNotification defaults to true here although the builder requires it, so a plain
        /// CancelOnlineOrderAsync(id) sends the text True.
        /// </summary>
        public async Task<ServiceResult<bool>> CancelOnlineOrderAsync(long id, bool sendNotification = true)
        {
            return await _requestHandler.ExecuteAsync(GetCancelOnlineOrderRequestInfo(id, sendNotification));
        }

        public async Task<ServiceResult<OnlineOrderStatus>> GetOnlineOrderStatusAsync(long id, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetOnlineOrderStatusRequestInfo(id), cancellationToken);
        }

        /// <summary>
        /// Executes the POST built from the model and returns the created order model from the
        /// ServiceResult.
        /// </summary>
        public async Task<ServiceResult<OnlineOrderBusinessModel>> CreateOnlineOrderAsync(OnlineOrderBusinessModel model)
        {
            return await _requestHandler.ExecuteAsync(GetCreateOnlineOrderRequestInfo(model));
        }

        public async Task<ServiceResult<PaginatedList<ProductAccrualRateModel>>> GetProductAccrualRateAsync(int locationNo, IEnumerable<long> plu, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetProductAccrualRateRequestInfo(locationNo, plu), cancellationToken);
        }

        public async Task<ServiceResult<decimal>> GetProductRedemptionRateAsync(int locationNo, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetProductRedemptionRateRequestInfo(locationNo), cancellationToken);
        }

        /// <summary>
        /// Executes the PUT to the same URL that create uses; success comes back as a bool.
        /// </summary>
        public async Task<ServiceResult<bool>> UpdateOnlineOrderAsync(OnlineOrderBusinessModel model)
        {
            return await _requestHandler.ExecuteAsync(GetUpdateOnlineOrderRequestInfo(model));
        }

        /// <summary>
        /// The token comes before the optional date because optional parameters must come last.
        /// Callers that give no date get the null case handled in the builder.
        /// </summary>
        public async Task<ServiceResult<int>> GetOnlineOrderMinimumPickupTimeAsync(int locationNo, CancellationToken cancellationToken, DateTime? dateToCheck = null)
        {
            return await _requestHandler.ExecuteAsync(
                GetOnlineOrderMinimumPickupTimeRequestInfo(locationNo, dateToCheck),
                cancellationToken);
        }

        public async Task<ServiceResult<OnlineOrderingStatus>> GetOnlineOrderingStatusAsync(int locationNo, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(
                GetOnlineOrderingStatusRequestInfo(locationNo),
                cancellationToken);
        }

        public async Task<ServiceResult<IEnumerable<OrderType>>> GetOrderTypesAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetOrderTypesRequestInfo(), cancellationToken);
        }

        /// <summary>
        /// The id reaches the server only inside the body model built by the confirmation email
        /// builder.
        /// </summary>
        public async Task<ServiceResult<bool>> SendOrderConfirmationEmailAsync(long onlineOrderId)
        {
            return await _requestHandler.ExecuteAsync(GetSendOrderConfirmationEmailRequestInfo(onlineOrderId));
        }

        public async Task<ServiceResult<bool>> SendOnlineOrderReceiptEmailAsync(long onlineOrderId)
        {
            return await _requestHandler.ExecuteAsync(GetSendOnlineOrderReceiptEmailRequestInfo(onlineOrderId));
        }

        public async Task<ServiceResult<bool>> SendMessageOnArrivalAsync(long onlineOrderId, KmsMessage kmsMessage)
        {
            return await _requestHandler.ExecuteAsync(GetSendMessageOnArrivalRequestInfo(onlineOrderId, kmsMessage));
        }

        /// <summary>
        /// Forwards both point flags unchanged, so the defaults here match the builder's defaults
        /// of false.
        /// </summary>
        public async Task<ServiceResult<OnlineOrderBusinessModel>> RecalculateOrderAsync(OnlineOrderBusinessModel order, bool shouldCalculatePoints = false, bool shouldCalculatePointsToAccrue = false)
        {
            return await _requestHandler.ExecuteAsync(GetRecalculateOrderRequestInfo(order, shouldCalculatePoints, shouldCalculatePointsToAccrue));
        }

        public async Task<ServiceResult<OnlineOrderBusinessModel>> RequestDiscountDollarsAsync(DiscountDollarsRequest order)
        {
            return await _requestHandler.ExecuteAsync(GetRequestDiscountDollarsRequestInfo(order));
        }

        /// <summary>
        /// PayByPointsAsync and PayByPointsNewAsync reach the same URL through the two builder
        /// overloads, which are told apart by whether a command is supplied.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<PointsRedeemedModel>>> PayByPointsAsync(long orderId)
        {
            return await _requestHandler.ExecuteAsync(GetPayByPointsRequestInfo(orderId));
        }

        public async Task<ServiceResult<PayByPointsResponseModel>> PayByPointsNewAsync(long orderId, PayByPointsCommandModel command)
        {
            return await _requestHandler.ExecuteAsync(GetPayByPointsRequestInfo(orderId, command));
        }

        public async Task<ServiceResult<IEnumerable<MenuFlowUpsellModel>>> GetUpsellsOptionsAsync(OnlineOrderBusinessModel order, long? plu = null)
        {
            return await _requestHandler.ExecuteAsync(GetUpsellsOptionsRequestInfo(order, plu));
        }

        public async Task<ServiceResult<OnlineOrderBusinessModel>> RequestPointsRedemptionAsync(RequestPointsRedemptionRequest request)
        {
            return await _requestHandler.ExecuteAsync(GetRequestPointsRedemptionRequestInfo(request));
        }

        public async Task<ServiceResult<OnlineOrderBusinessModel>> ConfirmPreparationTimeAsync(OnlineOrderBusinessModel order)
        {
            return await _requestHandler.ExecuteAsync(GetConfirmPreparationTimeRequestInfo(order));
        }

        /// <summary>
        /// Passes the order id and delivery details on to the builder, which places the id in the
        /// path and the details in the body.
        /// </summary>
        public async Task<ServiceResult<DeliveryRequestResponseModel>> GetCreateDeliveryAsync(
            long orderId,CreateDeliveryRequestModel request)
        {
            return await _requestHandler.ExecuteAsync(GetCreateDeliveryRequestInfo(orderId, request));
        }

        public async Task<ServiceResult<OnlineOrderStatusTrackingResponse>> GetOnlineOrdersStatusTrackingAsync(long orderId, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetOnlineOrdersStatusTrackingRequestInfo(orderId), cancellationToken);
        }

        public async Task<ServiceResult<OnlineOrderBusinessModel>> GetQuoteDeliveryAsync(QuoteDeliveryRequestModel requestModel)
        {
            return await _requestHandler.ExecuteAsync(GetQuoteDeliveryRequestInfo(requestModel));
        }

        /// <summary>
        /// The ServiceResult carries a string, matching the PostRequestInfo&lt;string&gt; built for
        /// the paidLocally route.
        /// </summary>
        public async Task<ServiceResult<string>> SetOrderAsPaidLocallyAsync(long orderId, LocalPaymentModel localPaymentModel)
        {
            return await _requestHandler.ExecuteAsync(GetPaidLocallyRequestInfo(orderId, localPaymentModel));
        }

        public async Task<ServiceResult<bool>> InsertReceiptNotificationDetailsAsync(long onlineOrderId, IEnumerable<OnlineOrderReceiptNotificationDetailsCommand> notificationDetails)
        {
            return await _requestHandler.ExecuteAsync(GetInsertReceiptNotificationDetailsRequestInfo(onlineOrderId, notificationDetails));
        }

        public async Task<ServiceResult<bool>> GetActiveOrdersAsync(long onlineOrderId, IEnumerable<OnlineOrderReceiptNotificationDetailsCommand> notificationDetails)
        {
            return await _requestHandler.ExecuteAsync(GetInsertReceiptNotificationDetailsRequestInfo(onlineOrderId, notificationDetails));
        }

        /// <summary>
        /// The PagingArgs precondition of the builder applies here too, because the URL is built
        /// before ExecuteAsync is called.
        /// </summary>
        public async Task<ServiceResult<PaginatedList<ActiveOnlineOrdersModel>>> GetActiveOnlineOrdersAsync(ActiveOnlineOrdersRequestModel request, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetActiveOnlineOrdersRequestInfo(request), cancellationToken);
        }

        public async Task<ServiceResult<OnlineOrderBusinessModel>> GetCalculateMenuFlowsAsync(OnlineOrderBusinessModel order, bool sendToRecalculate = false, bool includePromoMenuflows = false)
        {
            return await _requestHandler.ExecuteAsync(GetCalculateMenuFlowsRequestInfo(order, sendToRecalculate, includePromoMenuflows));
        }

        /// <summary>
        /// Executes the null-body POST, so the only value the caller supplies is the order id.
        /// </summary>
        public async Task<ServiceResult<PaymentDetailsResponse>> GetExternalPaymentDetailsAsync(long onlineOrderId)
        {
            return await _requestHandler.ExecuteAsync(GetExternalPaymentDetailsRequestInfo(onlineOrderId));
        }

        /// <summary>
        /// Sends the points redemption calculation without a cancellation token and returns the
        /// handler's result as it is.
        /// </summary>
        public async Task<ServiceResult<CalculatePointsRedmeptionModel>> CalculatePointsRedemptionAsync(CalculatePointsRedemptionCommand command)
        {
            return await _requestHandler.ExecuteAsync(GetCalculatePointsRedemptionRequestInfo(command));
        }
    }
}
