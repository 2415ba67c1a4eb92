using System.Collections.Generic;

using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// PurchaseNorratecAnalyticsEvent
    /// </summary>
    /// <param name="OrderId">OrderId</param>
    /// <param name="TotalPrice">TotalPrice</param>
    /// <param name="Tax">Tax</param>
    /// <param name="CurrencyCode">CurrencyCode</param>
    /// <param name="PromoCode">PromoCode</param>
    /// <param name="Items">Items</param>
    public record PurchaseNorratecAnalyticsEvent(long OrderId, decimal TotalPrice, decimal Tax, string CurrencyCode, string PromoCode, IEnumerable<NorratecAnalyticsEventItemModel> Items) : NorratecAnalyticsEventBase(AnalyticsEventType.Purchase);
}
