/*
 * Events the app reports to analytics. Numbering starts at 1, so the default 0 is undefined and
 * both name conversions reject it.
 */
namespace NORRATEC.Interfaces.Enums;

public enum AnalyticsEventType
{
    Login = 1,
    Purchase = 2,
    LocationSearch = 3,
    OnlineMenuSearch = 4,
    SignUp = 5,
    AddToCart = 6,
    BeginCheckout = 7,
    RemoveFromCart = 8,
    ViewCart = 9,
    ViewItem = 10,
    ViewPromotion = 11,
    ScreenView = 12,
    OnlineMenuOpened = 13,
    PromotionItemAddedToCart = 14,
    DeleteAccount = 15,
    AddPaymentInfo = 16,
    SignUpAbandoned = 17
}
