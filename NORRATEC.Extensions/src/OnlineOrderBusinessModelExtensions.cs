/*
 * Derives money totals, reward codes and analytics events from an online order. The event builders
 * take total and tax from GetTotal and GetTax and use the order-level reward code. Their item list
 * joins ordinary items, after GetItemsWithoutMenuFlowItems strips those belonging to a menu flow,
 * with one entry per menu flow activation. Reward codes pass through two overloads: the collection
 * one picks the first successful redemption, and the single-model one chooses between reward id
 * and redemption code.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using System;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Analytics.Abstractions.Models;
using MITAREL.Analytics.Abstractions.Models.Events;

namespace NORRATEC.Extensions
{
    public static class OnlineOrderBusinessModelExtensions
    {
        public static IEnumerable<OnlineOrderItemModel> GetItemsWithoutMenuFlowItems(this OnlineOrderBusinessModel onlineOrder)
        {
            // A null or empty item list yields a fresh empty array; with no menu flow activations
            // the order's own Items sequence is returned unfiltered.
            if (onlineOrder.Items.IsNullOrEmpty())
            {
                return Array.Empty<OnlineOrderItemModel>();
            }
            else if (onlineOrder.MenuFlowActivations.IsNullOrEmpty())
            {
                return onlineOrder.Items;
            }
            else
            {
                // Collects the order item ids claimed by any menu flow, skipping entries whose id
                // holds the default value.
                var menuFlowItemsIds = onlineOrder.MenuFlowActivations
                    .SelectMany(menuFlowActivation => menuFlowActivation.MenuFlowItems)
                    .Select(menuFlowItem => menuFlowItem.OnlineOrderItemId)
                    .Where(onlineOrderItemId => onlineOrderItemId != default).ToList();

                if (!menuFlowItemsIds.Any())
                {
                    return onlineOrder.Items;
                }
                else
                {
                    // Each item is checked against the id list by linear search, and the filtered
                    // result is materialised into a new list.
                    return onlineOrder.Items.Where(item => !menuFlowItemsIds.Contains(item.Id)).ToList();
                }
            }
        }

        public static PurchaseMitarelAnalyticsEvent ToPurchaseMitarelAnalyticsEvent(this OnlineOrderBusinessModel onlineOrder, string currency)
        {
            var rewardCode = onlineOrder.OrderRewardRedemptions?.GetRewardCode() ?? string.Empty;
            // Unlike the begin-checkout event, the purchase event also carries the order id and
            // the derived tax.
            return new PurchaseMitarelAnalyticsEvent(
                    onlineOrder.Id,
                    onlineOrder.GetTotal(),
                    onlineOrder.GetTax(),
                    currency,
                    rewardCode,
                    onlineOrder.ToMitarelAnalyticsEventItemModel());
        }

        public static BeginCheckoutMitarelAnalyticsEvent ToBeginCheckoutMitarelAnalyticsEvent(this OnlineOrderBusinessModel onlineOrder, string currency)
        {
            var rewardCode = onlineOrder.OrderRewardRedemptions?.GetRewardCode() ?? string.Empty;
            return new BeginCheckoutMitarelAnalyticsEvent(
                    onlineOrder.GetTotal(),
                    currency,
                    rewardCode,
                    onlineOrder.ToMitarelAnalyticsEventItemModel());
        }

        /// <summary>
        /// A missing gross value counts as zero, as does a missing nett value in GetSubtotal.
        /// </summary>
        public static decimal GetTotal(this OnlineOrderBusinessModel onlineOrder) => onlineOrder.TotalGrossValue ?? default;

        public static decimal GetSubtotal(this OnlineOrderBusinessModel onlineOrder) => onlineOrder.TotalNettValue ?? default;

        public static decimal GetTip(this OnlineOrderBusinessModel onlineOrder) => onlineOrder.Tip?.Amount ?? decimal.Zero;

        public static decimal GetDiscountDollars(this OnlineOrderBusinessModel onlineOrder)
        {
            // Recorded transactions take priority when there is at least one: transactions of 2.50
            // and 1.00 give 3.50 whatever the request amount. Otherwise the requested amount is
            // used, or zero when there is no request.
            return onlineOrder.DiscountDollarsPaymentsSummary?.Transactions.Any() == true
                ? onlineOrder.DiscountDollarsPaymentsSummary.Transactions.Sum()
                : onlineOrder.DiscountDollarsPaymentsRequest?.Amount ?? decimal.Zero;
        }
        
        /// <summary>
        /// Tax is the gap between gross and nett, e.g. 10.80 gross and 10.00 nett give 0.80.
        /// </summary>
        public static decimal GetTax(this OnlineOrderBusinessModel onlineOrder) => onlineOrder.GetTotal() - onlineOrder.GetSubtotal();

        public static decimal GetTotalWithTip(this OnlineOrderBusinessModel onlineOrder) => onlineOrder.GetTotal() + onlineOrder.GetTip();

        /// <summary>
        /// Uses the first redemption with no error (None); when none matches the code is empty.
        /// </summary>
        public static string GetRewardCode(this IEnumerable<RewardRedemptionModel> rewardRedemptionModels)
        {
            return rewardRedemptionModels
                .FirstOrDefault(rewardRedemption => rewardRedemption.Result.Error == RewardRedemptionError.None)
                ?.GetRewardCode() ?? string.Empty;
        }

        private static IEnumerable<MitarelAnalyticsEventItemModel> ToMitarelAnalyticsEventItemModel(this OnlineOrderBusinessModel onlineOrder)
        {
            // Items covered by a menu flow are excluded here, so each menu flow is reported once
            // through its activation entry below.
            var onlineOrderItemModels = onlineOrder
                .GetItemsWithoutMenuFlowItems()
                .Select(item => item.ToMitarelAnalyticsEventItemModel(onlineOrder.PickupLocation))
                .ToList();

            // A null activation list becomes an empty one, so only ordinary items are reported;
            // activation entries are appended after the items.
            var onlineOrderMenuFlowActivationEventItemModels = (onlineOrder.MenuFlowActivations
                ?.ToList() ?? new())
                .Select(menuFlowActivation => menuFlowActivation.ToMitarelAnalyticsEventItemModel(onlineOrder.PickupLocation))
                .ToList();

            onlineOrderItemModels.AddRange(onlineOrderMenuFlowActivationEventItemModels);
            return onlineOrderItemModels;
        }

        /// <summary>
        /// The unit price is averaged from the activation total, e.g. a total of 12 for quantity 2
        /// reports 6 per unit.
        /// </summary>
        private static MitarelAnalyticsEventItemModel ToMitarelAnalyticsEventItemModel(this OnlineOrderMenuFlowActivation menuFlowActivation, int locationNo)
            => new(
                    menuFlowActivation.MenuFlowId,
                    menuFlowActivation.DisplayName ?? string.Empty,
                    menuFlowActivation.TotalValue / menuFlowActivation.Quantity,
                    menuFlowActivation.Quantity,
                    locationNo,
                    menuFlowActivation.RewardRedemption.GetRewardCode());

        private static MitarelAnalyticsEventItemModel ToMitarelAnalyticsEventItemModel(this OnlineOrderItemModel item, int locationNo)
            => new(
                    item.Id,
                    item.DisplayName ?? string.Empty,
                    item.UnitPrice,
                    item.Quantity,
                    locationNo,
                    item.RewardRedemptions.GetRewardCode());

        private static string GetRewardCode(this RewardRedemptionModel rewardRedemptionModel)
        {
            // A null model makes the null-conditional yield a null error, which is not None, so it
            // returns empty just like a failed redemption. A successful one prefers a non-empty
            // RewardId and falls back to RedemptionCode, or empty.
            return rewardRedemptionModel?.Result.Error != RewardRedemptionError.None
                ? string.Empty
                : string.IsNullOrEmpty(rewardRedemptionModel.Arguments.RewardId)
                    ? rewardRedemptionModel.Arguments.RedemptionCode ?? string.Empty
                    : rewardRedemptionModel.Arguments.RewardId;
        }
    }
}
