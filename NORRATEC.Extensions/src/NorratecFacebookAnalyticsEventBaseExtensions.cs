/*
 * Converts an analytics event into the name/value parameter list sent for Facebook analytics,
 * choosing the conversion by the event's runtime type. The public method is the only entry point;
 * each case hands the event to a private overload for its concrete type, which builds a new list
 * of AnalyticsParameter pairs from the event's fields. Where an event carries line items, the
 * IEnumerable overload turns them into a JSON string and attaches it under the "content" key, with
 * each item reduced to six parameters by ToAnalyticsParameter. Every call builds fresh lists, so
 * calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORRATEC.Interfaces.Models.Analytics;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using Newtonsoft.Json;

namespace NORRATEC.Extensions
{
    public static class NorratecFacebookAnalyticsEventBaseExtensions
    {
        /// <summary>
        /// Dispatches on the runtime type, and the first matching case wins. Login, DeleteAccount
        /// and SignUpAbandoned events produce no parameters. A null event matches no case, and
        /// neither does any type without a case, so both reach the throw below. Each case variable
        /// has the concrete type, so its call binds at compile time to the private overload for
        /// that type rather than back to this method. If a case's overload were deleted, the call
        /// would bind here again, match the same case and recurse until the stack overflows.
        /// </summary>
        public static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this NorratecAnalyticsEventBase norratecAnalyticsEventBase)
        {
            switch (norratecAnalyticsEventBase)
            {
                case LoginNorratecAnalyticsEvent analyticsEventBase:
                    return Enumerable.Empty<AnalyticsParameter>();
                case DeleteAccountNorratecAnalyticsEvent analyticsEventBase:
                    return Enumerable.Empty<AnalyticsParameter>();
                case PurchaseNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsItemsParameters();
                case RemoveFromCartNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case LocationSearchNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case OnlineMenuSearchNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case SignUpNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case ViewCartNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case ViewItemNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case ViewPromotionNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case AddToCartNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case BeginCheckoutNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case ScreenViewNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case OnlineMenuOpenedNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsParameters();
                case PromotionItemAddedToCart analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsItemsParameters();
                case AddPaymentInfoNorratecAnalyticsEvent analyticsEventBase:
                    return analyticsEventBase.ToFacebookAnalyticsItemsParameters();
                case SignUpAbandonedNorratecAnalyticsEvent analyticsEventBase:
                    return Enumerable.Empty<AnalyticsParameter>();
            }

            // The message names the unsupported type, or reads "null is not supported." when no
            // event was passed, and the event itself is attached as the actual value.
            throw new ArgumentOutOfRangeException(nameof(norratecAnalyticsEventBase), norratecAnalyticsEventBase, $"{norratecAnalyticsEventBase?.GetType().Name ?? "null"} is not supported.");
        }

        /// <summary>
        /// A sign-up sends only the method used, under "method".
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this SignUpNorratecAnalyticsEvent signUpNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("method", signUpNorratecAnalyticsEvent.Method)
        };

        /// <summary>
        /// The screen name and screen class go out as two separate parameters.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this ScreenViewNorratecAnalyticsEvent screenViewNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("screen_name", screenViewNorratecAnalyticsEvent.ScreenName),
            new AnalyticsParameter("screen_class", screenViewNorratecAnalyticsEvent.ScreenClass)
        };

        /// <summary>
        /// Location searches and online-menu searches both send their text under the same
        /// "searchString" key.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this LocationSearchNorratecAnalyticsEvent locationSearchNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("searchString", locationSearchNorratecAnalyticsEvent.SearchText)
        };

        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this OnlineMenuSearchNorratecAnalyticsEvent onlineMenuSearchNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("searchString", onlineMenuSearchNorratecAnalyticsEvent.SearchText)
        };

        /// <summary>
        /// The item list is not passed as nested parameters but as one string: "content" holds the
        /// JSON produced by the IEnumerable overload below, and the other item-bearing events
        /// follow the same pattern.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this AddToCartNorratecAnalyticsEvent addToCartNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("value", addToCartNorratecAnalyticsEvent.Price),
            new AnalyticsParameter("currency", addToCartNorratecAnalyticsEvent.CurrencyCode),
            new AnalyticsParameter("content", addToCartNorratecAnalyticsEvent.Items.ToFacebookAnalyticsItemsParameters())
        };

        /// <summary>
        /// At checkout the total price, not a per-item price, goes under "value", and the promo
        /// code goes under "coupon".
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this BeginCheckoutNorratecAnalyticsEvent beginCheckoutNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("value", beginCheckoutNorratecAnalyticsEvent.TotalPrice),
            new AnalyticsParameter("currency", beginCheckoutNorratecAnalyticsEvent.CurrencyCode),
            new AnalyticsParameter("coupon", beginCheckoutNorratecAnalyticsEvent.PromoCode),
            new AnalyticsParameter("content", beginCheckoutNorratecAnalyticsEvent.Items.ToFacebookAnalyticsItemsParameters())
        };

        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this ViewPromotionNorratecAnalyticsEvent viewPromotionNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("promotion_id", viewPromotionNorratecAnalyticsEvent.PromotionId),
            new AnalyticsParameter("promotion_name", viewPromotionNorratecAnalyticsEvent.PromotionName),
            new AnalyticsParameter("content", viewPromotionNorratecAnalyticsEvent.Items.ToFacebookAnalyticsItemsParameters())
        };

        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this ViewItemNorratecAnalyticsEvent viewItemNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("currency", viewItemNorratecAnalyticsEvent.CurrencyCode),
            new AnalyticsParameter("value", viewItemNorratecAnalyticsEvent.Price),
            new AnalyticsParameter("content", viewItemNorratecAnalyticsEvent.Items.ToFacebookAnalyticsItemsParameters())
        };

        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this ViewCartNorratecAnalyticsEvent viewCartNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("currency", viewCartNorratecAnalyticsEvent.CurrencyCode),
            new AnalyticsParameter("value", viewCartNorratecAnalyticsEvent.Price),
            new AnalyticsParameter("content", viewCartNorratecAnalyticsEvent.Items.ToFacebookAnalyticsItemsParameters())
        };

        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this RemoveFromCartNorratecAnalyticsEvent removeFromCartNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("currency", removeFromCartNorratecAnalyticsEvent.CurrencyCode),
            new AnalyticsParameter("value", removeFromCartNorratecAnalyticsEvent.Price),
            new AnalyticsParameter("content", removeFromCartNorratecAnalyticsEvent.Items.ToFacebookAnalyticsItemsParameters())
        };

        /// <summary>
        /// This is the only conversion with no item list or price; it sends the location, order
        /// type and selected pick-up time as three parameters.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsParameters(this OnlineMenuOpenedNorratecAnalyticsEvent onlineMenuOpenedNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("location_id", onlineMenuOpenedNorratecAnalyticsEvent.LocationNo),
            new AnalyticsParameter("order_type_id", onlineMenuOpenedNorratecAnalyticsEvent.OrderTypeId),
            new AnalyticsParameter("selected_pick_up_time", onlineMenuOpenedNorratecAnalyticsEvent.SelectedPickUpTime)
        };

        /// <summary>
        /// Unlike the other item-bearing events, the single promoted item is not wrapped in a JSON
        /// "content" string: its six item parameters are returned directly as the event's whole
        /// parameter list.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsItemsParameters(this PromotionItemAddedToCart promotionItemAddedToCart)
        {
            return promotionItemAddedToCart.Item.ToAnalyticsParameter();
        }

        /// <summary>
        /// PaymentType is turned into a parameter value by ToAnalyticsParameterValue before it is
        /// sent, while the remaining fields are passed as they are.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsItemsParameters(this AddPaymentInfoNorratecAnalyticsEvent addPaymentInfoNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("payment_type", addPaymentInfoNorratecAnalyticsEvent.PaymentType.ToAnalyticsParameterValue()),
            new AnalyticsParameter("value", addPaymentInfoNorratecAnalyticsEvent.TotalPrice),
            new AnalyticsParameter("currency", addPaymentInfoNorratecAnalyticsEvent.CurrencyCode),
            new AnalyticsParameter("coupon", addPaymentInfoNorratecAnalyticsEvent.PromoCode),
            new AnalyticsParameter("content", addPaymentInfoNorratecAnalyticsEvent.Items.ToFacebookAnalyticsItemsParameters())
        };

        /// <summary>
        /// This is the fullest mapping. Besides value, currency, coupon and content, a purchase
        /// also sends tax and the order id, the latter under the camel-case key "orderId".
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFacebookAnalyticsItemsParameters(this PurchaseNorratecAnalyticsEvent purchaseNorratecAnalyticsEvent) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("currency", purchaseNorratecAnalyticsEvent.CurrencyCode),
            new AnalyticsParameter("value", purchaseNorratecAnalyticsEvent.TotalPrice),
            new AnalyticsParameter("tax", purchaseNorratecAnalyticsEvent.Tax),
            new AnalyticsParameter("orderId", purchaseNorratecAnalyticsEvent.OrderId),
            new AnalyticsParameter("coupon", purchaseNorratecAnalyticsEvent.PromoCode),
            new AnalyticsParameter("content", purchaseNorratecAnalyticsEvent.Items.ToFacebookAnalyticsItemsParameters())
        };

        /// <summary>
        /// Returns a string, not parameters. Each item becomes its own six-parameter list, and
        /// Json.NET serializes the whole sequence into a JSON array with one inner array per item,
        /// so two cart items yield an array of two arrays of six entries each. SerializeObject
        /// enumerates the lazy Select here, so items are read once at conversion time, and a null
        /// Items collection makes Select throw ArgumentNullException.
        /// </summary>
        private static string ToFacebookAnalyticsItemsParameters(this IEnumerable<NorratecAnalyticsEventItemModel> items) => JsonConvert.SerializeObject(items.Select(item => item.ToAnalyticsParameter()));

        /// <summary>
        /// Maps one line item to six parameters in a fixed order. The quantity goes under
        /// "numberOfItems", and each item carries its own location id and promo code.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToAnalyticsParameter(this NorratecAnalyticsEventItemModel item) => new List<AnalyticsParameter>
        {
            new AnalyticsParameter("item_id", item.Id),
            new AnalyticsParameter("item_name", item.Name),
            new AnalyticsParameter("price", item.Price),
            new AnalyticsParameter("numberOfItems", item.Quantity),
            new AnalyticsParameter("location_id", item.LocationNo),
            new AnalyticsParameter("coupon", item.PromoCode)
        };
    }
}
