using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

/// <summary>
/// Notification/Complete-registration
/// </summary>
public record SignUpMitarelAnalyticsEvent(string? Method = null)
	: MitarelAnalyticsEventBase(MitarelAnalyticsEventType.SignUp);
