/*
 * Turns an analytics event type into each provider's event identifier: Firebase's by rewriting the
 * member name, and Facebook's through a fixed table. Both throw ArgumentOutOfRangeException for a
 * value outside the enum, such as 0.
 */
using System;
using System.Text.RegularExpressions;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Extensions
{
    /// <summary>
    /// The name each analytics provider knows an event type by.
    /// </summary>
    public static class AnalyticsEventTypeExtensions
    {
        /// <summary>
        /// The member name in snake case (ViewItem gives "view_item"), which for the standard events
        /// is Firebase's own event name.
        /// </summary>
        public static string ToFirebaseAnalyticsEventName(this AnalyticsEventType eventType)
        {
            // Without this check an undefined value would format as digits and pass through, e.g.
            // 99 would give "99".
            if (!Enum.IsDefined(eventType))
                throw new ArgumentOutOfRangeException(nameof(eventType), eventType, $"{eventType} is not supported.");

            // An underscore goes before each capital except the first character, then everything
            // is lowercased: PromotionItemAddedToCart gives promotion_item_added_to_cart.
            return Regex.Replace(eventType.ToString(), "(?<!^)([A-Z])", "_$1").ToLowerInvariant();
        }

        public static FacebookEventType ToFacebookEventType(this AnalyticsEventType eventType)
        {
            // Covers all 17 members; a new member needs its own arm here, or it falls to the
            // throwing default.
            return eventType switch
            {
                AnalyticsEventType.Login => FacebookEventType.Login,
                AnalyticsEventType.Purchase => FacebookEventType.Purchased,
                AnalyticsEventType.LocationSearch => FacebookEventType.FindLocation,
                AnalyticsEventType.OnlineMenuSearch => FacebookEventType.OnlineMenuSearch,
                AnalyticsEventType.SignUp => FacebookEventType.CompletedRegistration,
                AnalyticsEventType.AddToCart => FacebookEventType.AddedToCart,
                AnalyticsEventType.BeginCheckout => FacebookEventType.InitiatedCheckout,
                AnalyticsEventType.RemoveFromCart => FacebookEventType.RemoveFromCart,
                AnalyticsEventType.ViewCart => FacebookEventType.ViewCart,
                AnalyticsEventType.ViewItem => FacebookEventType.ViewItem,
                AnalyticsEventType.ViewPromotion => FacebookEventType.ViewPromotion,
                AnalyticsEventType.ScreenView => FacebookEventType.ScreenView,
                AnalyticsEventType.OnlineMenuOpened => FacebookEventType.OnlineMenuOpened,
                AnalyticsEventType.PromotionItemAddedToCart => FacebookEventType.PromotionItemAddedToCart,
                AnalyticsEventType.DeleteAccount => FacebookEventType.DeleteAccount,
                AnalyticsEventType.AddPaymentInfo => FacebookEventType.AddedPaymentInfo,
                AnalyticsEventType.SignUpAbandoned => FacebookEventType.SignUpAbandoned,
                _ => throw new ArgumentOutOfRangeException(nameof(eventType), eventType, $"{eventType} is not supported.")
            };
        }
    }
}
