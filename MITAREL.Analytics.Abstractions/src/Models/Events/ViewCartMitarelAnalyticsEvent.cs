/*
 * Immutable cart-view event that tags itself ViewCart through the base constructor and keeps a
 * price, currency code and item sequence exactly as passed.
 */
using System.Collections.Generic;
using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

public record ViewCartMitarelAnalyticsEvent : MitarelAnalyticsEventBase
{
    public ViewCartMitarelAnalyticsEvent(decimal price, string currencyCode, IEnumerable<MitarelAnalyticsEventItemModel> items)
        : base(MitarelAnalyticsEventType.ViewCart)
    {
        Price = price;
        CurrencyCode = currencyCode;
        // Only the reference is stored, so a lazy query runs again each time Items is enumerated.
        Items = items;
    }

    public decimal Price { get; }
    public string CurrencyCode { get; }

    public IEnumerable<MitarelAnalyticsEventItemModel> Items { get; }
}
