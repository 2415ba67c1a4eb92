using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// PromotionItemAddedToCart
    /// </summary>
    /// <param name="Item">Item</param>
    public record PromotionItemAddedToCart(NorratecAnalyticsEventItemModel Item) : NorratecAnalyticsEventBase(AnalyticsEventType.PromotionItemAddedToCart);
}
