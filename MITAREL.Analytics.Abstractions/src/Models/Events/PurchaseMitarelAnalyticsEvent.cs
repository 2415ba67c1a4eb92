/*
 * Purchase analytics event with the order id, total price, tax, currency code, an optional promo
 * code and the purchased items, tagged Purchase.
 */
using System.Collections.Generic;
using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

public record PurchaseMitarelAnalyticsEvent(
	long OrderId,
	decimal TotalPrice,
	decimal Tax,
	string CurrencyCode,
	string? PromoCode,
	IEnumerable<MitarelAnalyticsEventItemModel> Items)
	: MitarelAnalyticsEventBase(MitarelAnalyticsEventType.Purchase);
