using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.HomeModule.DesignModels;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// Past orders are paged: RefreshPastOrdersAsync returns page 1 and GetMorePastOrdersAsync returns
/// the following page. The latest order is offered both as an observable and as a task, each with
/// forceRefresh.
/// </summary>
public interface ISolbeLioOrderingService
{
    /// <summary>
    /// Observes the member's customer's latest order
    /// </summary>
    /// <param name="forceRefresh">Override the cached data and get a new response</param>
    IObservable<PastOrderModel?> GetLatestOrder(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Gets the member's customer's latest order
    /// </summary>
    /// <param name="forceRefresh">Override the cached data and get a new response</param>
    Task<PastOrderModel?> GetLatestOrderAsync(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Get the next page of PastOrders associated with the member
    /// </summary>
    /// <returns>Past orders from the next page</returns>
    Task<IReadOnlyCollection<PastOrderModel>> GetMorePastOrdersAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Gets past orders from the first page (1) associated with the member
    /// </summary>
    /// <returns>Past orders from the first page (1)</returns>
    Task<IReadOnlyCollection<PastOrderModel>> RefreshPastOrdersAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Recalculates the online order
    /// </summary>
    /// <param name="discountDollars"></param>
    Task<OnlineOrderBusinessModel> RecalculateOnlineOrderAsync(decimal discountDollars);

    /// <summary>
    /// Submits and pays for the online order
    /// </summary>
    /// <param name="paymentMethod">The payment method used to pay for the order</param>
    Task<SubmitAndPayForOrderResultModel> SubmitAndPayForOrderAsync(OnlineOrderBusinessModel onlineOrder,
                                                                    ISolbeLioPaymentMethod paymentMethod,
                                                                    bool payByPoints,
                                                                    decimal redeemJalriLorBalance,
                                                                    decimal discountDollars);

    /// <summary>
    /// Checks a promo code and returns a result model rather than a plain bool.
    /// </summary>
    Task<ValidatePromoCodeResultModel> ValidatePromoCodeAsync(string promoCode);

    /// <summary>
    /// The bool reports whether the receipt email was sent for that order id.
    /// </summary>
    Task<bool> SendOnlineOrderReceiptEmailAsync(long onlineOrderId);

    /// <summary>
    /// Null is a valid result, so callers must handle a missing status.
    /// </summary>
    Task<OnlineOrderStatus?> GetOnlineOrderStatusAsync(long onlineOrderId, CancellationToken cancellationToken);

    /// <summary>
    /// Compares products from previous order against current online menu and returns what chnaged in order to present them to user
    /// </summary>
    /// <param name="pastOrder">Order from past to reorder</param>
    /// <param name="allItemsFromMenu">All order which are present in current online menu instead of categories.
    /// Only visible non-hidden items which are in categories or under parent items oughts to be passed, other items should be uresolvable</param>
    /// <param name="locationId">Current ordering location</param>
    /// <param name="orderTypeId">Current ordering order type</param>
    /// <returns>Results of compared products</returns>
    Task<AvailableProductsResult> GetAvailableProductsAsync(PastOrderModel pastOrder, IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu, int locationId, int orderTypeId, CancellationToken cancellationToken);

    /// <summary>
    /// A synchronous notification after placement; the flag tells whether the order was redeemed by
    /// jalrilor.
    /// </summary>
    void OnOrderPlaced(OnlineOrderBusinessModel onlineOrder, bool isRedeemedByJalriLor);

    /// <summary>
    /// arrivalAreaId is optional and defaults to null; the arrival details are sent for the given
    /// order id.
    /// </summary>
    Task<bool> SendMessageOnArrivalAsync(long onlineOrderId, IEnumerable<ArrivalDetailDesignModel> arrivalDetails, int? arrivalAreaId = default);
}
