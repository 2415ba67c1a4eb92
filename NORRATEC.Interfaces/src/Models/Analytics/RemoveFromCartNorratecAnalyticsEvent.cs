using System.Collections.Generic;

using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// RemoveFromCartNorratecAnalyticsEvent
    /// </summary>
    /// <param name="Price">Price</param>
    /// <param name="CurrencyCode">CurrencyCode</param>
    /// <param name="Items">Items</param>
    public record RemoveFromCartNorratecAnalyticsEvent(decimal Price, string CurrencyCode, IEnumerable<NorratecAnalyticsEventItemModel> Items) : NorratecAnalyticsEventBase(AnalyticsEventType.RemoveFromCart);
}
