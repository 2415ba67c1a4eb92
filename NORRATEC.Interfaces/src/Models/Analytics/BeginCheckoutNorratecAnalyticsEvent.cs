using System.Collections.Generic;

using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics;

/// <summary>
/// User has begun the purchase flow.
/// </summary>
public record BeginCheckoutNorratecAnalyticsEvent
(
    decimal TotalPrice,
    string CurrencyCode,
    string PromoCode,
    IEnumerable<NorratecAnalyticsEventItemModel> Items
) :
    NorratecAnalyticsEventBase(AnalyticsEventType.BeginCheckout);
