/*
 * Analytics event that carries the text of an online menu search, tagged OnlineMenuSearch.
 */
using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

public record OnlineMenuSearchMitarelAnalyticsEvent(string SearchText)
	: MitarelAnalyticsEventBase(MitarelAnalyticsEventType.OnlineMenuSearch);
