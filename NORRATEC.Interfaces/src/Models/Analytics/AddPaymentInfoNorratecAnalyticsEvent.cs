using System.Collections.Generic;

using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics;

/// <summary>
/// Payment info provided eg, Subscription purchase flow.
/// </summary>
public record AddPaymentInfoNorratecAnalyticsEvent
(
    AnalyticsPaymentType PaymentType,
    decimal TotalPrice,
    string CurrencyCode,
    string PromoCode,
    IEnumerable<NorratecAnalyticsEventItemModel> Items
) :
    NorratecAnalyticsEventBase(AnalyticsEventType.AddPaymentInfo);
