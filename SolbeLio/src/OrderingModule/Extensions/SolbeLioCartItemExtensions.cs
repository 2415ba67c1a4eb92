/*
 * Builds add-to-cart and remove-from-cart analytics events, and analytics items, from cart items
 * by switching on the concrete type: SolbeLio product, SolbeLio menu flow, or menu-flow reward. A
 * single-item event takes the item's TotalPrice as its value and holds a one-element item
 * sequence. The collection overload sums the total prices and maps each item through
 * ToMitarelAnalyticsEventItemModel. Any other type throws ArgumentOutOfRangeException, and so does
 * null, because the discard arm also matches null.
 */
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Rewards;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.Product;
using MITAREL.Agnostics.Extensions;
using MITAREL.Analytics.Abstractions.Models;
using MITAREL.Analytics.Abstractions.Models.Events;

namespace SolbeLio.OrderingModule.Extensions;

public static class SolbeLioCartItemExtensions
{
    public static AddToCartMitarelAnalyticsEvent ToAddToCartNorratecAnalyticsEvent(this INorratecCartItem cartItem, string currencyCode,
        int locationNo)
    {
        // Type patterns never match null. A null item therefore reaches the discard arm, and its
        // message reads "null is not supported".
        return cartItem switch
        {
            SolbeLioProduct product => new AddToCartMitarelAnalyticsEvent(product.TotalPrice, currencyCode,
                product.ToMitarelAnalyticsEventItemModel(locationNo).Yield()),

            SolbeLioMenuFlow menuFlow => new AddToCartMitarelAnalyticsEvent(menuFlow.TotalPrice, currencyCode,
                menuFlow.ToNorratecAnalyticsEventItemModel(locationNo).Yield()),

            NorratecMenuFlowReward productReward => new AddToCartMitarelAnalyticsEvent(productReward.TotalPrice, currencyCode,
                productReward.ToNorratecAnalyticsEventItemModel(locationNo).Yield()),

            _ => throw new ArgumentOutOfRangeException(nameof(cartItem), cartItem,
                $"{cartItem?.GetType().FullName ?? "null"} is not supported")
        };
    }

    /// <summary>
    /// Same dispatch and the same value rules as the add-to-cart event, producing the removal event
    /// instead.
    /// </summary>
    public static RemoveFromCartMitarelAnalyticsEvent ToRemoveFromCartNorratecAnalyticsEvent(this INorratecCartItem cartItem,
        string currencyCode, int locationNo)
    {
        return cartItem switch
        {
            SolbeLioProduct product => new RemoveFromCartMitarelAnalyticsEvent(product.TotalPrice, currencyCode,
                product.ToMitarelAnalyticsEventItemModel(locationNo).Yield()),

            SolbeLioMenuFlow menuFlow => new RemoveFromCartMitarelAnalyticsEvent(menuFlow.TotalPrice, currencyCode,
                menuFlow.ToNorratecAnalyticsEventItemModel(locationNo).Yield()),

            NorratecMenuFlowReward productReward => new RemoveFromCartMitarelAnalyticsEvent(productReward.TotalPrice,
                currencyCode, productReward.ToNorratecAnalyticsEventItemModel(locationNo).Yield()),

            _ => throw new ArgumentOutOfRangeException(nameof(cartItem), cartItem,
                $"{cartItem?.GetType().FullName ?? "null"} is not supported")
        };
    }

    public static RemoveFromCartMitarelAnalyticsEvent ToRemoveFromCartNorratecAnalyticsEvent(
        this IEnumerable<INorratecCartItem> cartItems, string currencyCode, int locationNo)
    {
        // The list is read twice, once for the sum and once for the item mapping, so the source is
        // materialised first and enumerated only once.
        var cartItemsList = cartItems.ToList();

        // For example, items with total prices 3.50 and 2.00 give an event value of 5.50 with two
        // analytics items.
        return new RemoveFromCartMitarelAnalyticsEvent(cartItemsList.Sum(cartItem => cartItem.TotalPrice), currencyCode,
            cartItemsList.ToNorratecAnalyticsEventItemModel(locationNo));
    }

    /// <summary>
    /// The Select is lazy, so an unsupported item type throws when the sequence is enumerated, not
    /// when this method is called.
    /// </summary>
    public static IEnumerable<MitarelAnalyticsEventItemModel> ToNorratecAnalyticsEventItemModel(
        this IEnumerable<INorratecCartItem> cartItems, int locationNo)
    {
        return cartItems.Select(cartItem => cartItem.ToMitarelAnalyticsEventItemModel(locationNo));
    }

    /// <summary>
    /// Products are converted through NorratecProductExtensions. Menu flows and rewards use their
    /// own extension methods in this module.
    /// </summary>
    public static MitarelAnalyticsEventItemModel ToMitarelAnalyticsEventItemModel(this INorratecCartItem cartItem, int locationNo)
    {
        return cartItem switch
        {
            SolbeLioProduct product => NorratecProductExtensions.ToMitarelAnalyticsEventItemModel(product, locationNo),

            SolbeLioMenuFlow menuFlow => menuFlow.ToNorratecAnalyticsEventItemModel(locationNo),

            NorratecMenuFlowReward productReward => productReward.ToNorratecAnalyticsEventItemModel(locationNo),

            _ => throw new ArgumentOutOfRangeException(nameof(cartItem), cartItem,
                $"{cartItem?.GetType().FullName ?? "null"} is not supported")
        };
    }
}
