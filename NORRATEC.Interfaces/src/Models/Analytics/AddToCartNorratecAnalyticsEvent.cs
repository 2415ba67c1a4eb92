using System.Collections.Generic;

using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics;

/// <summary>
/// Item added to the "cart"; no cart in NORRATEC but is similar to adding to sub plan.
/// </summary>
public record AddToCartNorratecAnalyticsEvent
(
    decimal Price,
    string CurrencyCode,
    IEnumerable<NorratecAnalyticsEventItemModel> Items
) :
    NorratecAnalyticsEventBase(AnalyticsEventType.AddToCart);
