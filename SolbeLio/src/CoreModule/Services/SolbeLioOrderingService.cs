/*
 * Runs the app's online-ordering flow: it reads past and latest orders, recalculates the
 * in-progress order, validates promo codes, checks which items of a past order can be reordered,
 * and submits and pays for an order. Most public methods wrap a private Internal method in the
 * inherited SecureRunAsync, some passing a default result. Submission creates the order, publishes
 * it to CurrentlyPlacedOrderSubject, pays, creates a delivery when needed, and then calls
 * OnOrderPlaced. The methods share the injected current-order model, which supplies guest data,
 * order type, cart, pickup date and any unpaid order id. API features and version from
 * ApiInfoSubject decide which recalculation, points and pickup-date paths run.
 */
using ApiService.Common.Extensions;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO;
using ApiService.DTO.AccountProvider;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using ApiService.DTO.Rewards;
using ApiService.Interfaces;
using ApiService.Services.Subjects;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models;
using BusinessLogic.Core.Models.MenuFlow;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.Delivery;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.HomeModule.DesignModels;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.RewardsModule.Interfaces;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Helpers;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Services;

/// <summary>
/// Gets _logger and SecureRunAsync from BaseService; every Internal method below is reached only
/// through one of the public wrappers or through another private step.
/// </summary>
public class SolbeLioOrderingService : BaseService, ISolbeLioOrderingService
{
    private readonly PastOrdersAssignment _pastOrdersAssignment;
    private readonly LatestOrderAssignment _latestOrderAssignment;
    /// <summary>
    /// Shared in-progress order state: read for guest data, selected pickup date, order type's
    /// delivery provider, cart items and delivery address, and written through SetAsUnpaid when a
    /// payment fails so the next submit can reuse the created order.
    /// </summary>
    private readonly OrderingModule.Models.SolbeLioCurrentOrder _solbeLioCurrentOrder;
    private readonly IOnlineOrderService _onlineOrderService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly ISolbeLioPaymentService _solbeLioPaymentService;
    private readonly ISolbeLioMenuFlowService _solbeLioMenuFlowService;
    private readonly ISolbeLioProductService _solbeLioProductService;
    private readonly IMitarelAnalyticsService _mitarelAnalyticsService;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
    /// <summary>
    /// Its feature flags and ApiVersion choose between the points, JalriLor, preparation-time and
    /// pickup-date paths, so the same call can take different routes against different API servers.
    /// </summary>
    private readonly ApiInfoSubject _apiInfoSubject;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly SolbeLioRedeemablePointsAssignment _redeemablePointsAssignment;
    /// <summary>
    /// Observers see the placed order before payment completes; the subject is pushed again when a
    /// transaction id arrives and its cache is cleared if payment fails.
    /// </summary>
    private readonly CurrentlyPlacedOrderSubject _currentlyPlacedOrderSubject;
    private readonly SolbeLioMemberDiscountDollarsAssignment _discountDollarsAssignment;
    private readonly ISolbeLioRewardsService _solbeLioRewardsService;
    private readonly SolbeLioWalletBalanceAssignment _solbeLioWalletBalanceAssignment;
    private readonly RecentDeliveryAddressesSubject _recentDeliveryAddressesSubject;
    private readonly ICancelOrderService _cancelOrderService;
    public SolbeLioOrderingService(
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper internetConnectionHelper,
        IRequestHandler requestHandler,
        PastOrdersAssignment pastOrdersAssignment,
        LatestOrderAssignment latestOrderAssignment,
        OrderingModule.Models.SolbeLioCurrentOrder solbeLioCurrentOrder,
        IOnlineOrderService onlineOrderService,
        IAsyncHelper asyncHelper,
        INotificationToasterManager notificationToasterManager,
        ISolbeLioPaymentService solbeLioPaymentService,
        ISolbeLioMenuFlowService solbeLioMenuFlowService,
        ISolbeLioProductService solbeLioProductService,
        IMitarelAnalyticsService mitarelAnalyticsService,
        ISolbeLioInstanceSettings solbeLioInstanceSettings,
        ApiInfoSubject apiInfoSubject,
        SolbeLioMemberSubject solbeLioMemberSubject,
        SolbeLioRedeemablePointsAssignment redeemablePointsAssignment,
        CurrentlyPlacedOrderSubject currentlyPlacedOrderSubject,
        SolbeLioMemberDiscountDollarsAssignment discountDollarsAssignment,
        ISolbeLioRewardsService solbeLioRewardsService,
        SolbeLioWalletBalanceAssignment solbeLioWalletBalanceAssignment,
        RecentDeliveryAddressesSubject recentDeliveryAddressesSubject,
        ICancelOrderService cancelOrderService)
        : base(logger, internetConnectionHelper, requestHandler)
    {
        _pastOrdersAssignment = pastOrdersAssignment;
        _latestOrderAssignment = latestOrderAssignment;
        _solbeLioCurrentOrder = solbeLioCurrentOrder;
        _onlineOrderService = onlineOrderService;
        _asyncHelper = asyncHelper;
        _notificationToasterManager = notificationToasterManager;
        _solbeLioPaymentService = solbeLioPaymentService;
        _solbeLioMenuFlowService = solbeLioMenuFlowService;
        _solbeLioProductService = solbeLioProductService;
        _mitarelAnalyticsService = mitarelAnalyticsService;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
        _apiInfoSubject = apiInfoSubject;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _redeemablePointsAssignment = redeemablePointsAssignment;
        _currentlyPlacedOrderSubject = currentlyPlacedOrderSubject;
        _discountDollarsAssignment = discountDollarsAssignment;
        _solbeLioRewardsService = solbeLioRewardsService;
        _solbeLioWalletBalanceAssignment = solbeLioWalletBalanceAssignment;
        _recentDeliveryAddressesSubject = recentDeliveryAddressesSubject;
        _cancelOrderService = cancelOrderService;
    }

    /// <summary>
    /// Delegates to LatestOrderAssignment with the same refresh flag, so caching and refresh are
    /// handled there.
    /// </summary>
    public IObservable<PastOrderModel?> GetLatestOrder(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return _latestOrderAssignment.GetLatestOrder(cancellationToken, forceRefresh);
    }

    public async Task<PastOrderModel?> GetLatestOrderAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await _latestOrderAssignment.GetLatestOrderAsync(cancellationToken, forceRefresh);
    }

    /// <summary>
    /// Null is returned when the status call gives no response.
    /// </summary>
    public async Task<OnlineOrderStatus?> GetOnlineOrderStatusAsync(long onlineOrderId, CancellationToken cancellationToken)
    {
        return await SecureRunAsync(() => InternalGetOnlineOrderStatusAsync(onlineOrderId, cancellationToken));
    }

    public Task<IReadOnlyCollection<PastOrderModel>> GetMorePastOrdersAsync(CancellationToken cancellationToken)
    {
        return _pastOrdersAssignment.GetMorePastOrdersAsync(cancellationToken);
    }

    public Task<IReadOnlyCollection<PastOrderModel>> RefreshPastOrdersAsync(CancellationToken cancellationToken)
    {
        return _pastOrdersAssignment.RefreshPastOrdersAsync(cancellationToken);
    }

    public async Task<AvailableProductsResult> GetAvailableProductsAsync(
        PastOrderModel pastOrder,
        IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu,
        int locationId,
        int orderTypeId,
        CancellationToken cancellationToken)
    {
        // The default passed to SecureRunAsync is an empty item list with the unavailable flag set
        // to true.
        return await SecureRunAsync(() => InternalGetAvailableProductsAsync(pastOrder, allItemsFromMenu, locationId, orderTypeId, cancellationToken),
            new AvailableProductsResult(Array.Empty<INorratecCartItem>(), true));
    }

    /// <summary>
    /// Yields null when a discount-dollars request is needed and fails.
    /// </summary>
    public async Task<OnlineOrderBusinessModel?> RecalculateOnlineOrderAsync(decimal discountDollars)
    {
        return await SecureRunAsync(() => InternalRecalculateOnlineOrderAsync(discountDollars));
    }

    public async Task<SubmitAndPayForOrderResultModel> SubmitAndPayForOrderAsync(
        OnlineOrderBusinessModel onlineOrder,
        ISolbeLioPaymentMethod? paymentMethod,
        bool payByPoints,
        decimal redeemJalriLorBalance,
        decimal discountDollars)
    {
        return await SecureRunAsync(() => InternalSubmitAndPayForOrderAsync(onlineOrder, paymentMethod, payByPoints, redeemJalriLorBalance, discountDollars));
    }

    public async Task<bool> SendOnlineOrderReceiptEmailAsync(long onlineOrderId)
    {
        return await SecureRunAsync(() => InternalSendOnlineOrderReceiptEmailAsync(onlineOrderId));
    }

    public async Task<ValidatePromoCodeResultModel> ValidatePromoCodeAsync(string promoCode)
    {
        // The default passed to SecureRunAsync reports the code as Invalid.
        return await SecureRunAsync(() =>
            InternalValidatePromoCodeAsync(promoCode), new ValidatePromoCodeResultModel(ValidatePromoCodeResult.Invalid, null));
    }


    /// <summary>
    /// Post-placement side effects; it is public and is also the last step of a successful submit,
    /// and its catch keeps any failure here from reaching the caller.
    /// </summary>
    public void OnOrderPlaced(OnlineOrderBusinessModel onlineOrder, bool isRedeemedByJalriLor)
    {
        try
        {
            // The purchase analytics event is built from the order in the configured currency
            // code.
            _mitarelAnalyticsService.LogEvent(onlineOrder.ToPurchaseMitarelAnalyticsEvent(_solbeLioInstanceSettings.CurrencyCode));

            // The confirmation email is sent in the background, so its outcome does not affect the
            // caller.
            _asyncHelper.FireTaskAndForget(() => _onlineOrderService.SendOrderConfirmationEmailAsync(onlineOrder.Id));

            // Each subscription passes true and is disposed when the try block ends, so nothing is
            // kept here; only the subscribe call itself is made.
            using var activeRewardsSubscription = _solbeLioRewardsService.ObserveActiveRewards(CancellationToken.None, true).Subscribe();
            using var discountDollarsSubscription = _discountDollarsAssignment.GetMemberDiscountDollars(CancellationToken.None, true).Subscribe();
            using var redeemablePointsSubscription = _redeemablePointsAssignment.GetRedeemablePoints(CancellationToken.None, true).Subscribe();
            // The wallet balance is refreshed only when JalriLor balance was redeemed, which the
            // submit path signals with a balance above zero.
            if (isRedeemedByJalriLor)
            {
                using var walletBalanceSubscription = _solbeLioWalletBalanceAssignment.ObserveWalletBalance(CancellationToken.None, true).Subscribe();
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }

    public async Task<bool> SendMessageOnArrivalAsync(long onlineOrderId, IEnumerable<ArrivalDetailDesignModel> arrivalDetails, int? arrivalAreaId = null)
    {
        return await SecureRunAsync(() => InternalSendMessageOnArrivalAsync(onlineOrderId, arrivalDetails, arrivalAreaId));
    }

    private async Task<OnlineOrderBusinessModel?> InternalRecalculateOnlineOrderAsync(decimal discountDollars)
    {
        // Always starts from a fresh online order built from the shared current order, then adds
        // preparation time and delivery quote steps.
        var recalculatedOrder = await PerformRecalculateAsync(discountDollars, _solbeLioCurrentOrder.GetOnlineOrder());
        return await PerformAfterRecalculateTasksAsync(discountDollars, recalculatedOrder);
    }

    private async Task<OnlineOrderBusinessModel?> PerformRecalculateAsync(decimal discountDollars, OnlineOrderBusinessModel orderToRecalculate)
    {
        // A discount-dollars request is made only for a positive amount that differs from what the
        // order already requests; with an existing request of 5 and discountDollars 5 the call is
        // skipped, and 0 never triggers it.
        if (discountDollars > 0 && orderToRecalculate.DiscountDollarsPaymentsRequest?.Amount != discountDollars)
        {
            var result = await _onlineOrderService.RequestDiscountDollarsAsync(new DiscountDollarsRequest(orderToRecalculate, discountDollars));
            if (!result.IsSuccess)
            {
                // A failed discount-dollars request ends recalculation with null and no
                // recalculate call.
                return null;
            }

            orderToRecalculate = result.Response;
        }

        // The flag passed as the member argument needs both a logged-in member and the PayByPoints
        // feature.
        var isMemberLogged = _solbeLioMemberSubject.Value.IsMemberLogged()
                             && _apiInfoSubject.Value.HasFeature(Feature.PayByPoints);
        var isRedeemJalriLorEnabled = _apiInfoSubject.Value.HasFeature(Feature.JalriLor);
        // The response is returned whether or not the call succeeded.
        return (await _onlineOrderService.RecalculateOrderAsync(orderToRecalculate, isMemberLogged, isRedeemJalriLorEnabled)).Response;
    }

    private async Task<OnlineOrderBusinessModel?> PerformAfterRecalculateTasksAsync(decimal discountDollars, OnlineOrderBusinessModel? recalculatedOrder)
    {
        // The order is changed in place here (sale name, ordered date, pickup dates) before any
        // delivery check.
        await ConfirmPreparationTimeAsync(recalculatedOrder);

        if (!recalculatedOrder.IsDelivery)
        {
            return recalculatedOrder;
        }

        // The provider comes from the current order type, or the enum default when that is null.
        var deliveryRequest = new QuoteDeliveryRequestModel
        {
            DeliveryProvider = _solbeLioCurrentOrder.OrderType.DeliveryProviderType.GetValueOrDefault(),
            Order = recalculatedOrder,
        };
        var quoteDeliveryResult = await _onlineOrderService.GetQuoteDeliveryAsync(deliveryRequest);
        // The quote is kept only when its surcharges match element by element and by total;
        // otherwise the quoted order is recalculated once more, with no second quote request.
        if (quoteDeliveryResult.Response.Surcharges.SequenceEqual(recalculatedOrder.Surcharges)
            && quoteDeliveryResult.Response.Surcharges.Sum(surcharge => surcharge.Value) == recalculatedOrder.Surcharges.Sum(surcharge => surcharge.Value))
        {
            return quoteDeliveryResult.Response;
        }

        return await PerformRecalculateAsync(discountDollars, quoteDeliveryResult.Response);
    }

    private async Task<SubmitAndPayForOrderResultModel> InternalSubmitAndPayForOrderAsync(
        OnlineOrderBusinessModel onlineOrder,
        ISolbeLioPaymentMethod? paymentMethod,
        bool payByPoints,
        decimal redeemJalriLorBalance,
        decimal discountDollars)
    {
        // Guest data is applied only when no member is logged in and the order carries no
        // PartialMember.
        if (!_solbeLioMemberSubject.Value.IsMemberLogged() && onlineOrder.PartialMember is null)
        {
            if (!ValidateGuestData(_solbeLioCurrentOrder.GuestData))
            {
                // Missing or malformed guest data stops submission before any recalculation or
                // order creation.
                throw new Exception("Guest data is required when member is not logged!");
            }

            onlineOrder.FillGuestData(
                _solbeLioCurrentOrder.GuestData.Name,
                _solbeLioCurrentOrder.GuestData.MobileNumber,
                _solbeLioCurrentOrder.GuestData.CountryAssignment.CountryId,
                _solbeLioCurrentOrder.GuestData.Email
            );
        }

        // Submission reruns only preparation time and the delivery quote; the full recalculation
        // runs only if the quoted surcharges differ.
        var recalculatedOrder = await PerformAfterRecalculateTasksAsync(discountDollars, onlineOrder);

        // A null order here means creation failed and its error toast has already been queued.
        var createdOrder = await CreateOrderAsync(recalculatedOrder, payByPoints);
        if (createdOrder is null)
        {
            return new SubmitAndPayForOrderResultModel(null);
        }

        // Must run before payment: it sets DiscountDollarsPaymentsRequest, which PayForOrderAsync
        // reads to decide between unpaid marking and cancellation.
        FillOrderAdditionalInfo(paymentMethod, createdOrder);

        // Published before payment, and the callback pushes the same instance again once the
        // payment service reports a transaction id.
        var currentlyPlacedOrder = new CurrentlyPlacedOrder(createdOrder, _solbeLioCurrentOrder);
        _currentlyPlacedOrderSubject.OnNext(currentlyPlacedOrder);
        var paymentSuccess = await PayForOrderAsync(
            createdOrder,
            paymentMethod,
            payByPoints,
            redeemJalriLorBalance,
            transactionId =>
            {
                currentlyPlacedOrder.TransactionId = transactionId;
                _currentlyPlacedOrderSubject.OnNext(currentlyPlacedOrder);
            });
        // The payment step has by now either marked the order unpaid or queued its cancellation;
        // here the subject cache is cleared and an error toast is shown.
        if (!paymentSuccess)
        {
            _currentlyPlacedOrderSubject.ClearCache();
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.CheckoutProcessingPaymentErrorText));
            return new SubmitAndPayForOrderResultModel(null);
        }

        // A new instance with Success status is built; it is not pushed to the subject here and
        // becomes the submit result.
        currentlyPlacedOrder = new CurrentlyPlacedOrder(createdOrder, _solbeLioCurrentOrder)
        {
            TransactionStatus = TransactionStatus.Success,
        };
        if (createdOrder.IsDelivery)
        {
            // Delivery is created only after payment succeeds; on failure an error toast is shown
            // and a null-order result is returned without calling OnOrderPlaced.
            var deliveryResult = await _onlineOrderService.GetCreateDeliveryAsync(createdOrder.Id, new CreateDeliveryRequestModel
            {
                DeliveryProvider = _solbeLioCurrentOrder.OrderType.DeliveryProviderType.GetValueOrDefault(),
            });
            if (!deliveryResult.IsSuccess)
            {
                _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.CheckoutDeliveryCreationErrorText));
                return new SubmitAndPayForOrderResultModel(null);
            }

            currentlyPlacedOrder.TrackingUrl = deliveryResult.Response.TrackingUrl;
            // The subject receives a one-item list holding the current delivery address stamped
            // with the current time.
            _recentDeliveryAddressesSubject.OnNext([
                new SolbeLioRecentAddressModel(_solbeLioCurrentOrder.DeliveryAddress, DateTimeProvider.Now),
            ]);
        }

        // A redeemed balance above zero makes OnOrderPlaced also refresh the wallet balance.
        OnOrderPlaced(createdOrder, redeemJalriLorBalance > 0);
        return new SubmitAndPayForOrderResultModel(currentlyPlacedOrder);
    }

    private async Task ConfirmPreparationTimeAsync(OnlineOrderBusinessModel onlineOrder)
    {
        // SaleName uses the instance's format string with the current time in API format;
        // OrderedDate reads the clock again on its own.
        onlineOrder.SaleName = string.Format(_solbeLioInstanceSettings.SaleNameStringFormat, DateTimeProvider.Now.ToApiDateTime());
        onlineOrder.OrderedDate = DateTimeProvider.Now.ToApiDateTime();
        // Local pickup dates are filled first so they stay in place when confirmation is off or
        // fails.
        onlineOrder.FillPickUpDate(_solbeLioCurrentOrder.SelectedPickUpDate, _solbeLioCurrentOrder.GetDefaultPickupTime());

        // Without the confirm-preparation-time feature, or on a failed or empty response, the
        // locally filled dates are kept.
        var hasConfirmPreparationTime = _apiInfoSubject.Value.HasConfirmPreparationTime();
        if (!hasConfirmPreparationTime)
        {
            return;
        }

        var confirmPreparationTimeResult = await _onlineOrderService.ConfirmPreparationTimeAsync(onlineOrder);
        if (!confirmPreparationTimeResult.IsSuccess || confirmPreparationTimeResult.Response is null)
        {
            return;
        }

        // Server-confirmed pickup date and estimated preparation minutes replace the local values.
        onlineOrder.DesiredPickUpDate = confirmPreparationTimeResult.Response.DesiredPickUpDate;
        onlineOrder.EstimatedPreparationTimeInMinutes = confirmPreparationTimeResult.Response.EstimatedPreparationTimeInMinutes;
    }

    private async Task<OnlineOrderBusinessModel?> CreateOrderAsync(OnlineOrderBusinessModel onlineOrder, bool payByPoints)
    {
        // An order left unpaid by an earlier failed payment is reused: its id is copied onto the
        // input and no create call is made.
        if (_solbeLioCurrentOrder.UnpaidOrderId is not null)
        {
            onlineOrder.Id = _solbeLioCurrentOrder.UnpaidOrderId.Value;
            return onlineOrder;
        }

        // With nothing left to pay and no points payment, the order is created already marked
        // Validated, since no payment step will follow.
        if (payByPoints == false && (onlineOrder.TotalLeftToPay == 0 || onlineOrder.TotalLeftToPay is null))
        {
            onlineOrder.Status = OnlineOrderStatus.Validated;
        }

        var result = await _onlineOrderService.CreateOnlineOrderAsync(onlineOrder);
        if (!result.IsSuccess)
        {
            // The error toast runs in the background and null tells the caller creation failed.
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.CheckoutPlacingOrderErrorText));
            return null;
        }

        return result.Response;
    }

    private async Task<bool> PayForOrderAsync(
        OnlineOrderBusinessModel onlineOrder,
        ISolbeLioPaymentMethod? paymentMethod,
        bool payByPoints,
        decimal redeemJalriLorBalance,
        Action<Guid> transactionIdObtainedAction)
    {
        bool isRedeemPointsEnabled = _apiInfoSubject.Value.IsRedeemPointsEnabled();
        var hasAnythingLeftToPay = HasAnythingLeftToPay(onlineOrder, payByPoints, isRedeemPointsEnabled, redeemJalriLorBalance);
        // A null request or amount makes this false.
        bool isDiscountDollarsPaymentRequested = onlineOrder.DiscountDollarsPaymentsRequest?.Amount > 0;
        // The legacy points path cannot leave an amount for another payment, so it throws when
        // points would not cover the whole order.
        if (payByPoints && !isRedeemPointsEnabled && hasAnythingLeftToPay)
        {
            throw new InvalidOperationException("API version lower than 23.04 does not support partial redemption");
        }

        // Starts true so that when no branch applies, such as nothing left to pay, no payment call
        // is made and success is reported.
        var paySuccess = true;
        // Only one branch runs: legacy points first, then a JalriLor balance charge, then a normal
        // payment for any amount left.
        if (payByPoints && !isRedeemPointsEnabled)
        {
            paySuccess = await _solbeLioPaymentService.PayByPointsAsync(onlineOrder);
        }
        else if (redeemJalriLorBalance > 0)
        {
            paySuccess = await _solbeLioPaymentService.PayByJalriLorAsync(
                onlineOrder.Id,
                new AccountChargeRequest(redeemJalriLorBalance, onlineOrder.Id, true, AccountProviderType.TASK));
        }
        else if (hasAnythingLeftToPay)
        {
            // Cart items come from the shared current order; the callback receives the transaction
            // id as soon as the payment service obtains it.
            paySuccess = await _solbeLioPaymentService.PayForOrderAsync(_solbeLioCurrentOrder.Cart.Items, onlineOrder, paymentMethod, transactionIdObtainedAction);
        }

        if (paySuccess)
        {
            return true;
        }

        // Plain payment failures keep the order as unpaid so the next CreateOrderAsync reuses its
        // id instead of creating another.
        if (!payByPoints && !isDiscountDollarsPaymentRequested)
        {
            _solbeLioCurrentOrder.SetAsUnpaid(onlineOrder.Id);
        }

        // Orders paid with points when the redeem feature is on, or with discount dollars, are
        // cancelled in the background after a failure.
        if ((payByPoints && isRedeemPointsEnabled) || isDiscountDollarsPaymentRequested)
        {
            _asyncHelper.FireTaskAndForget(() => _cancelOrderService.CancelOrderAsync(onlineOrder.Id));
        }

        return false;
    }

    private async Task<bool> InternalSendOnlineOrderReceiptEmailAsync(long onlineOrderId)
    {
        var result = await _onlineOrderService.SendOnlineOrderReceiptEmailAsync(onlineOrderId);
        // True only when the call succeeded and the server's response is also true.
        return result.IsSuccess && result.Response;
    }

    private async Task<ValidatePromoCodeResultModel> InternalValidatePromoCodeAsync(string promoCode)
    {
        // The promo code is tried on a fresh copy of the current order, recalculated with the
        // member flag true and JalriLor false.
        var orderToRecalculate = _solbeLioCurrentOrder
            .GetOnlineOrder()
            .FillPromoCodeRedemption(promoCode);
        var result = await _onlineOrderService.RecalculateOrderAsync(orderToRecalculate, true, false);
        if (!result.IsSuccess)
        {
            return new ValidatePromoCodeResultModel(ValidatePromoCodeResult.Error, null);
        }

        // The redemption is matched by exact, case-sensitive string equality with the entered
        // code.
        RewardRedemptionModel? rewardRedemption = result.Response.OrderRewardRedemptions.FirstOrDefault(x => x.Arguments.RedemptionCode == promoCode);
        if (rewardRedemption is null)
        {
            return new ValidatePromoCodeResultModel(ValidatePromoCodeResult.Error, null);
        }

        // Expired maps to Expired, both redeemed errors map to Redeemed, any other error maps to
        // Invalid.
        switch (rewardRedemption.Result.Error)
        {
            case RewardRedemptionError.Expired:
                return new ValidatePromoCodeResultModel(ValidatePromoCodeResult.Expired, null);
            case RewardRedemptionError.RedeemedForCurrentOrder:
            case RewardRedemptionError.RedeemedWithOtherOrder:
                return new ValidatePromoCodeResultModel(ValidatePromoCodeResult.Redeemed, null);
        }

        if (rewardRedemption.Result.Error != RewardRedemptionError.None)
        {
            return new ValidatePromoCodeResultModel(ValidatePromoCodeResult.Invalid, null);
        }

        // A redemption without error but with no discount type is reported as Error.
        if (rewardRedemption.Result.DiscountType == null)
        {
            return new ValidatePromoCodeResultModel(ValidatePromoCodeResult.Error, null);
        }

        // On success the recalculated order with the promo applied is returned.
        return new ValidatePromoCodeResultModel(ValidatePromoCodeResult.Success, result.Response);
    }

    private async Task<AvailableProductsResult> InternalGetAvailableProductsAsync(
        PastOrderModel pastOrder,
        IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu,
        int locationId,
        int orderTypeId,
        CancellationToken cancellationToken)
    {
        // Materialized once because the same items go to both services.
        var allItemsFromMenuList = allItemsFromMenu.ToList();

        // Both tasks are started before either is awaited, so the product and menu-flow lookups
        // run at the same time.
        Task<IEnumerable<INorratecCartItem?>> availableProductsTask = _solbeLioProductService.GetAvailableProductsAsync(pastOrder.OnlineOrder, allItemsFromMenuList, locationId, cancellationToken);
        Task<IEnumerable<SolbeLioMenuFlow>> menuFlowTask = _solbeLioMenuFlowService.GetAvailableMenuFlowItemsAsync(pastOrder.OnlineOrder, allItemsFromMenuList, locationId, orderTypeId, cancellationToken);

        var availableProducts = await availableProductsTask;
        List<SolbeLioMenuFlow> menuFlowProducts = (await menuFlowTask).ToList();

        List<INorratecCartItem> products = availableProducts.Concat(menuFlowProducts).ToList();

        // Menu-flow results are passed separately because their pages list the PLUs counted as
        // available.
        return new AvailableProductsResult(products, IsAnyItemUnavailable(products, pastOrder.OnlineOrder, menuFlowProducts));
    }

    private async Task<OnlineOrderStatus?> InternalGetOnlineOrderStatusAsync(long onlineOrderId, CancellationToken cancellationToken)
    {
        var statusResult = await _onlineOrderService.GetOnlineOrderStatusAsync(onlineOrderId, cancellationToken);
        return statusResult.Response;
    }

    private void FillOrderAdditionalInfo(ISolbeLioPaymentMethod? paymentMethod, OnlineOrderBusinessModel createdOrder)
    {
        // A payment method replaces Medias with a single entry holding its card type; without one
        // Medias is left as is.
        if (paymentMethod != null)
        {
            createdOrder.Medias = new List<OnlineOrderMediaModel>
            {
                new() { CreditCardType = paymentMethod.GetCardType() },
            };
        }

        // The request amount is the sum of applied discount dollars, for example 2.50 and 1.00
        // give 3.50; with none the request becomes null.
        createdOrder.DiscountDollarsPaymentsRequest = createdOrder.DiscountDollars.IsNullOrEmpty()
            ? null
            : new()
            {
                Amount = createdOrder.DiscountDollars.Sum(discountDollars => discountDollars.AmountApplied),
            };
        // For API versions below 23.4.3 the desired pickup date is copied from the pickup date.
        if (_apiInfoSubject.Value.ApiVersion < new ApiVersion(23, 4, 3))
        {
            createdOrder.DesiredPickUpDate = createdOrder.PickUpDate;
        }
    }

    private async Task<bool> InternalSendMessageOnArrivalAsync(long onlineOrderId, IEnumerable<ArrivalDetailDesignModel> arrivalDetails, int? arrivalAreaId = null)
    {
        // Each arrival detail is sent as its detail id and the value given; the optional arrival
        // area id goes with them.
        var arrivalResponse = await _onlineOrderService.SendMessageOnArrivalAsync(
            onlineOrderId,
            new KmsMessage
            {
                MessageType = KmsMessageType.MessageOnArrival,
                ArrivalAreaId = arrivalAreaId,
                Details = arrivalDetails.Select(detail => new KmsMessageDetail
                {
                    DetailToCollectId = detail.DetailToCollect.Id,
                    ProvidedValue = detail.ProvidedValue
                })
            });
        // Only the success flag is returned; the response body is not read.
        return arrivalResponse.IsSuccess;
    }

    private static bool HasAnythingLeftToPay(
        OnlineOrderBusinessModel onlineOrder,
        bool payByPoints,
        bool isRedeemPointsEnabled,
        decimal redeemJalriLorBalance)
    {
        if (payByPoints && !isRedeemPointsEnabled)
        {
            // Legacy points subtract their money equivalent rounded to two decimals away from
            // zero, plus any balance; with 10.00 left and 9.995 in points, 10.00 - 10.00 - 0 gives
            // false, and a null total also gives false.
            return onlineOrder.TotalLeftToPay - Math.Round(onlineOrder.PointsCalculationResult?.PointsCost?.MoneyEquivalent ?? 0, 2, MidpointRounding.AwayFromZero) - redeemJalriLorBalance > 0;
        }

        // Example: 12.00 left and 5.00 JalriLor balance gives 7.00 > 0, so true.
        return onlineOrder.TotalLeftToPay - redeemJalriLorBalance > 0;
    }

    private static bool IsAnyItemUnavailable(
        IEnumerable<INorratecCartItem> cartItems,
        OnlineOrderBusinessModel onlineOrder,
        IEnumerable<SolbeLioMenuFlow> menuFlowProducts)
    {
        // Flattens every page of every menu flow into the products it offers.
        IEnumerable<NorratecMenuFlowProduct> products =
            menuFlowProducts
                .SelectMany(menuFlow => menuFlow.Pages)
                .SelectMany(page => page.AvailableProducts);
        IEnumerable<long> menuFlowProductsPlu = products.Select(menuFlowProduct => menuFlowProduct.Plu);
        // Past-order items count as unavailable when their PLU is not among menu-flow products and
        // they carry no upsell price.
        IEnumerable<OnlineOrderItemModel> unavailableProductsFromPastOrder = onlineOrder
            .Items
            .Where(item => !menuFlowProductsPlu.Contains(item.PLU) && !item.UpsellPrice.HasValue);

        // Compares total cart quantity with unavailable past items plus menu-flow activations;
        // cart 3 against 3 + 1 gives true.
        return cartItems.Sum(item => item.Quantity) < unavailableProductsFromPastOrder.Sum(item => item.Quantity)
               + onlineOrder.MenuFlowActivations.Sum(menuFlowActivation => menuFlowActivation.Quantity);
    }

    private static bool ValidateGuestData(NorratecGuestDataModel? guestData)
    {
        // Needs a non-empty name, a valid mobile number and an email that is non-empty and matches
        // the email regex.
        return guestData is not null
               && !guestData.Name.IsNullOrEmpty()
               && IsGuestMobileNumberValid(guestData.MobileNumber, guestData.CountryAssignment)
               && !guestData.Email.IsNullOrEmpty()
               && RegexMasks.EmailValidationRegex.IsMatch(guestData.Email);
    }

    private static bool IsGuestMobileNumberValid(string? guestMobileNumber, LoyaltyAppCountryAssignmentModel? assignmentModel)
    {
        // The number must match the regex and its length must fall within the country's inclusive
        // range; with min 9 and max 10, a length of 9 passes and 11 fails.
        return !guestMobileNumber.IsNullOrEmpty() && assignmentModel is not null
                                                  && RegexMasks.MobileNumberValidationRegex.IsMatch(guestMobileNumber)
                                                  && guestMobileNumber.Length >= assignmentModel.MobilePhoneMinLength
                                                  && guestMobileNumber.Length <= assignmentModel.MobilePhoneMaxLength;
    }
}
