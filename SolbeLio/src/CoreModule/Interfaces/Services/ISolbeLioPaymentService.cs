/*
 * Declares the payment contract: resolving a default payment method, tokenizing a one-off card,
 * adding, listing and removing saved cards, and paying for an order by a chosen method, by points
 * or through an account charge. Saved cards come two ways: as an observable stream of collections
 * or as one awaited read. Each of these takes an optional flag, named forceRefresh on the stream
 * and forceUpdate on the read. The pay and remove calls report their outcome as a bool.
 */
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Interfaces.Models;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Models.PaymentMethods;

namespace SolbeLio.CoreModule.Interfaces.Services;

public interface ISolbeLioPaymentService
{
    Task<ISolbeLioPaymentMethod> GetDefaultPaymentMethodAsync();
    
    Task<SolbeLioTemporaryCreditCard> TokenizeTemporaryCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken);
    
    Task<SolbeLioCreditCard> AddCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken);

    IObservable<IReadOnlyCollection<SolbeLioCreditCard>> ObserveCards(CancellationToken cancellationToken,
        bool forceRefresh = false);
    
    Task<IReadOnlyCollection<SolbeLioCreditCard>> GetCardsAsync(CancellationToken cancellationToken,
        bool forceUpdate = false);

    Task<bool> RemoveCardAsync(SolbeLioCreditCard card, CancellationToken cancellationToken);

    /// <summary>
    /// The optional callback receives a Guid transaction id and defaults to null, so callers may
    /// leave it out.
    /// </summary>
    Task<bool> PayForOrderAsync(IEnumerable<INorratecCartItem> cartItems, OnlineOrderBusinessModel onlineOrder,
        ISolbeLioPaymentMethod paymentMethod, Action<Guid>? transactionIdObtainedAction = null);

    Task<IReadOnlyList<SolbeLioPaymentMethodDesignModel>> GetAdditionalPaymentsAsync();

    Task<bool> CanMakePlatformPaymentAsync();

    Task<bool> PayByPointsAsync(OnlineOrderBusinessModel onlineOrder);
    
    Task<OnlineOrderBusinessModel> RequestPointsRedemptionAsync(RequestPointsRedemptionRequest request);

    /// <summary>
    /// Takes a numeric order id rather than the order model that PayByPointsAsync uses.
    /// </summary>
    Task<bool> PayByJalriLorAsync(long orderId, ApiService.DTO.AccountProvider.AccountChargeRequest accountChargeRequest);
}
