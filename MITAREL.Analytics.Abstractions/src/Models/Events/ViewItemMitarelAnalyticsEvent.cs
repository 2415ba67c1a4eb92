/*
 * Immutable item-view event tagged ViewItem through the base constructor, holding a price,
 * currency code and item sequence as passed.
 */
using System.Collections.Generic;
using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

public record ViewItemMitarelAnalyticsEvent : MitarelAnalyticsEventBase
{
    public ViewItemMitarelAnalyticsEvent(decimal price, string currencyCode, IEnumerable<MitarelAnalyticsEventItemModel> items)
        : base(MitarelAnalyticsEventType.ViewItem)
    {
        Price = price;
        CurrencyCode = currencyCode;
        Items = items;
    }

    public decimal Price { get; }
    public string CurrencyCode { get; }

    /// <summary>
    /// Record equality compares this sequence by reference, so equal item lists in separate
    /// collections make events unequal.
    /// </summary>
    public IEnumerable<MitarelAnalyticsEventItemModel> Items { get; }
}
