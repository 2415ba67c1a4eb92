using System.Collections.Generic;
using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

/// <summary>
/// Remove from cart
/// </summary>
public record RemoveFromCartMitarelAnalyticsEvent(
	decimal Price,
	string CurrencyCode,
	IEnumerable<MitarelAnalyticsEventItemModel> Items)
	: MitarelAnalyticsEventBase(MitarelAnalyticsEventType.RemoveFromCart);
