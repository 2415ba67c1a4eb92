using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

/// <summary>
/// Notification/Open
/// </summary>
public record OnlineMenuOpenedMitarelAnalyticsEvent(
	int LocationNo,
	int OrderTypeId,
	string? SelectedPickUpTime = null)
	: MitarelAnalyticsEventBase(MitarelAnalyticsEventType.OnlineMenuOpened);
