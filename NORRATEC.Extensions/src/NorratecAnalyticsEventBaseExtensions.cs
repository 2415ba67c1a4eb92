/*
 * Turns analytics event objects into flat lists of named AnalyticsParameter values using keys such
 * as "value", "currency", "coupon" and "items". The public ToFirebaseAnalyticsParameters checks
 * the runtime type of the event and passes it to a private overload for that concrete type. Events
 * that carry line items send them through a shared item converter, which builds one parameter list
 * per item and nests the result under a single "items" parameter. Some event types give an empty
 * sequence, and any other type, or null, throws. Nothing is shared between calls, and each call
 * builds new lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORRATEC.Interfaces.Models.Analytics;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Extensions
{
    /// <summary>
    /// Holds the public dispatcher and its private per-type converters; only the dispatcher is
    /// visible outside the class.
    /// </summary>
    public static class NorratecAnalyticsEventBaseExtensions
    {
        /// <summary>
        /// Gets its result by matching the event against each listed type. For example, a SignUp
        /// event falls to its case and comes back as a one-entry list holding "method". Login,
        /// DeleteAccount and SignUpAbandoned return Enumerable.Empty, so callers get zero
        /// parameters rather than null.
        /// </summary>
        public static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this NorratecAnalyticsEventBase norratecAnalyticsEventBase)
        {
            switch (norratecAnalyticsEventBase)
            {
                // Both labels share one body, so these two event kinds send no parameters at all.
                case LoginNorratecAnalyticsEvent _:
                case DeleteAccountNorratecAnalyticsEvent _:
                    return Enumerable.Empty<AnalyticsParameter>();
                // Purchase, PromotionItemAddedToCart and AddPaymentInfo call overloads named
                // ToFirebaseAnalyticsItemsParameters. Despite the name, these still return a flat
                // parameter list for the whole event.
                case PurchaseNorratecAnalyticsEvent purchaseNorratecAnalyticsEvent:
                    return purchaseNorratecAnalyticsEvent.ToFirebaseAnalyticsItemsParameters();
                // Each pattern variable is statically typed as the concrete event. That makes the
                // extension call bind to the more specific private overload instead of calling
                // this base-typed method again, which would recurse forever.
                case RemoveFromCartNorratecAnalyticsEvent removeFromCartNorratecAnalyticsEvent:
                    return removeFromCartNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case LocationSearchNorratecAnalyticsEvent locationSearchNorratecAnalyticsEvent:
                    return locationSearchNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case OnlineMenuSearchNorratecAnalyticsEvent onlineMenuSearchNorratecAnalyticsEvent:
                    return onlineMenuSearchNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case SignUpNorratecAnalyticsEvent signUpNorratecAnalyticsEvent:
                    return signUpNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case ViewCartNorratecAnalyticsEvent viewCartNorratecAnalyticsEvent:
                    return viewCartNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case ViewItemNorratecAnalyticsEvent viewItemNorratecAnalyticsEvent:
                    return viewItemNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case ViewPromotionNorratecAnalyticsEvent viewPromotionNorratecAnalyticsEvent:
                    return viewPromotionNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case AddToCartNorratecAnalyticsEvent addToCartNorratecAnalyticsEvent:
                    return addToCartNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case BeginCheckoutNorratecAnalyticsEvent beginCheckoutNorratecAnalyticsEvent:
                    return beginCheckoutNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case ScreenViewNorratecAnalyticsEvent screenViewNorratecAnalyticsEvent:
                    return screenViewNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case OnlineMenuOpenedNorratecAnalyticsEvent onlineMenuOpenedNorratecAnalyticsEvent:
                    return onlineMenuOpenedNorratecAnalyticsEvent.ToFirebaseAnalyticsParameters();
                case PromotionItemAddedToCart promotionItemAddedToCart:
                    return promotionItemAddedToCart.ToFirebaseAnalyticsItemsParameters();
                case AddPaymentInfoNorratecAnalyticsEvent addPaymentInfoNorratecAnalyticsEvent:
                    return addPaymentInfoNorratecAnalyticsEvent.ToFirebaseAnalyticsItemsParameters();
                case SignUpAbandonedNorratecAnalyticsEvent _:
                    return Enumerable.Empty<AnalyticsParameter>();
                default:
                    // A null argument matches no type pattern and reaches this point, so the
                    // message reads "null is not supported."; an unlisted type is named by its
                    // short type name instead. The event itself is passed as the exception's
                    // actual value.
                    throw new ArgumentOutOfRangeException(nameof(norratecAnalyticsEventBase), norratecAnalyticsEventBase,
                        (norratecAnalyticsEventBase?.GetType().Name ?? "null") + " is not supported.");
            }
        }
        
        /// <summary>
        /// Produces the single "method" entry taken from the sign-up event.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this SignUpNorratecAnalyticsEvent signUpNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("method", signUpNorratecAnalyticsEvent.Method)
            };
        }
        /// <summary>
        /// Sends both the screen name and the screen class as separate entries.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this ScreenViewNorratecAnalyticsEvent screenViewNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("screen_name", screenViewNorratecAnalyticsEvent.ScreenName),
                new AnalyticsParameter("screen_class", screenViewNorratecAnalyticsEvent.ScreenClass),
            };
        }

        /// <summary>
        /// Uses the same "search_term" key as the online-menu search overload, so the two searches
        /// differ only by the event they are sent with, not by their parameters.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this LocationSearchNorratecAnalyticsEvent locationSearchNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("search_term", locationSearchNorratecAnalyticsEvent.SearchText)
            };
        }

        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this OnlineMenuSearchNorratecAnalyticsEvent onlineMenuSearchNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("search_term", onlineMenuSearchNorratecAnalyticsEvent.SearchText)
            };
        }

        /// <summary>
        /// Sends the event's Price as "value" and nests the converted line items under "items".
        /// Each item becomes its own inner parameter list.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this AddToCartNorratecAnalyticsEvent addToCartNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("value", addToCartNorratecAnalyticsEvent.Price),
                new AnalyticsParameter("currency", addToCartNorratecAnalyticsEvent.CurrencyCode),
                new AnalyticsParameter("items", addToCartNorratecAnalyticsEvent.Items.ToFirebaseAnalyticsItemsParameters()),
            };
        }
        
        /// <summary>
        /// Unlike add-to-cart, this uses TotalPrice for "value" and adds the promo code as
        /// "coupon".
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this BeginCheckoutNorratecAnalyticsEvent beginCheckoutNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("value", beginCheckoutNorratecAnalyticsEvent.TotalPrice),
                new AnalyticsParameter("currency", beginCheckoutNorratecAnalyticsEvent.CurrencyCode),
                new AnalyticsParameter("coupon", beginCheckoutNorratecAnalyticsEvent.PromoCode),
                new AnalyticsParameter("items", beginCheckoutNorratecAnalyticsEvent.Items.ToFirebaseAnalyticsItemsParameters()),
            };
        }
        
        /// <summary>
        /// PromotionId is cast to long before wrapping. This event sends no "value" or "currency"
        /// entries.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this ViewPromotionNorratecAnalyticsEvent viewPromotionNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("promotion_id", (long)viewPromotionNorratecAnalyticsEvent.PromotionId),
                new AnalyticsParameter("promotion_name", viewPromotionNorratecAnalyticsEvent.PromotionName),
                new AnalyticsParameter("items", viewPromotionNorratecAnalyticsEvent.Items.ToFirebaseAnalyticsItemsParameters()),
            };
        }
        
        /// <summary>
        /// Same three keys as view-cart and remove-from-cart, with currency listed first. The List
        /// keeps that insertion order.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this ViewItemNorratecAnalyticsEvent viewItemNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("currency", viewItemNorratecAnalyticsEvent.CurrencyCode),
                new AnalyticsParameter("value", viewItemNorratecAnalyticsEvent.Price),
                new AnalyticsParameter("items", viewItemNorratecAnalyticsEvent.Items.ToFirebaseAnalyticsItemsParameters()),
            };
        }
        
        /// <summary>
        /// Built the same way as the view-item overload, with Price as "value" and the nested
        /// items.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this ViewCartNorratecAnalyticsEvent viewCartNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("currency", viewCartNorratecAnalyticsEvent.CurrencyCode),
                new AnalyticsParameter("value", viewCartNorratecAnalyticsEvent.Price),
                new AnalyticsParameter("items", viewCartNorratecAnalyticsEvent.Items.ToFirebaseAnalyticsItemsParameters()),
            };
        }
        
        /// <summary>
        /// Mirrors view-cart: currency, Price as "value", then the nested item lists.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this RemoveFromCartNorratecAnalyticsEvent removeFromCartNorratecAnalyticsEvent )
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("currency", removeFromCartNorratecAnalyticsEvent.CurrencyCode),
                new AnalyticsParameter("value", removeFromCartNorratecAnalyticsEvent.Price),
                new AnalyticsParameter("items", removeFromCartNorratecAnalyticsEvent.Items.ToFirebaseAnalyticsItemsParameters()),
            };
        }

        /// <summary>
        /// LocationNo and OrderTypeId are cast to long. SelectedPickUpTime is passed through
        /// unconverted.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameters(
            this OnlineMenuOpenedNorratecAnalyticsEvent onlineMenuOpenedNorratecAnalyticsEvent )
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("location_id", (long)onlineMenuOpenedNorratecAnalyticsEvent.LocationNo),
                new AnalyticsParameter("order_type_id", (long)onlineMenuOpenedNorratecAnalyticsEvent.OrderTypeId),
                new AnalyticsParameter("selected_pick_up_time", onlineMenuOpenedNorratecAnalyticsEvent.SelectedPickUpTime),
            };
        }
        
        /// <summary>
        /// Returns the one item's own parameter list directly, not wrapped under an "items" key.
        /// The item's fields such as "item_id" therefore sit at the top level of this event.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsItemsParameters(
            this PromotionItemAddedToCart promotionItemAddedToCart)
        {
            return promotionItemAddedToCart.Item.ToFirebaseAnalyticsParameter();
        }
        
        /// <summary>
        /// PaymentType goes through ToAnalyticsParameterValue before wrapping; the other fields
        /// follow the begin-checkout layout.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsItemsParameters(
            this AddPaymentInfoNorratecAnalyticsEvent addPaymentInfoNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("payment_type", addPaymentInfoNorratecAnalyticsEvent.PaymentType.ToAnalyticsParameterValue()),
                new AnalyticsParameter("value", addPaymentInfoNorratecAnalyticsEvent.TotalPrice),
                new AnalyticsParameter("currency", addPaymentInfoNorratecAnalyticsEvent.CurrencyCode),
                new AnalyticsParameter("coupon", addPaymentInfoNorratecAnalyticsEvent.PromoCode),
                new AnalyticsParameter("items", addPaymentInfoNorratecAnalyticsEvent.Items.ToFirebaseAnalyticsItemsParameters()),
            };
        }
        
        /// <summary>
        /// Adds "tax" and the OrderId as "transaction_id" on top of the shared value, currency,
        /// coupon and items entries.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsItemsParameters(
            this PurchaseNorratecAnalyticsEvent purchaseNorratecAnalyticsEvent)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("currency", purchaseNorratecAnalyticsEvent.CurrencyCode),
                new AnalyticsParameter("value", purchaseNorratecAnalyticsEvent.TotalPrice),
                new AnalyticsParameter("tax", purchaseNorratecAnalyticsEvent.Tax),
                new AnalyticsParameter("transaction_id", purchaseNorratecAnalyticsEvent.OrderId),
                new AnalyticsParameter("coupon", purchaseNorratecAnalyticsEvent.PromoCode),
                new AnalyticsParameter("items", purchaseNorratecAnalyticsEvent.Items.ToFirebaseAnalyticsItemsParameters()),
            };
        }

        /// <summary>
        /// Projects every item with ToFirebaseAnalyticsParameter and calls ToList, so the nested
        /// value is built once, at conversion time, rather than being a deferred query. For
        /// example, two items give a list of two six-entry lists. A null Items collection makes
        /// Select throw ArgumentNullException.
        /// </summary>
        private static IEnumerable<IEnumerable<AnalyticsParameter>> ToFirebaseAnalyticsItemsParameters(
            this IEnumerable<NorratecAnalyticsEventItemModel> items)
        {
            return items.Select(item => item.ToFirebaseAnalyticsParameter()).ToList();
        }
        /// <summary>
        /// Builds exactly six entries per item. Quantity and LocationNo are cast to long, while
        /// Price and PromoCode are passed as they are.
        /// </summary>
        private static IEnumerable<AnalyticsParameter> ToFirebaseAnalyticsParameter(
            this NorratecAnalyticsEventItemModel item)
        {
            return new List<AnalyticsParameter>
            {
                new AnalyticsParameter("item_id", item.Id),
                new AnalyticsParameter("item_name", item.Name),
                new AnalyticsParameter("price", item.Price),
                new AnalyticsParameter("quantity", (long)item.Quantity),
                new AnalyticsParameter("location_id", (long)item.LocationNo),
                new AnalyticsParameter("coupon", item.PromoCode)
            };
        }
    }
}
