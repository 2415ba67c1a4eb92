/*
 * An item shown to the user, as an analytics event: its price, currency code and item lines.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics;

public record ViewItemNorratecAnalyticsEvent(
    decimal Price,
    string CurrencyCode,
    IEnumerable<NorratecAnalyticsEventItemModel> Items)
    : NorratecAnalyticsEventBase(AnalyticsEventType.ViewItem);
