/*
 * Sign-up-abandoned analytics event that holds no data; its parameterless constructor only sets
 * the SignUpAbandoned type.
 */
using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

public record SignUpAbandonedMitarelAnalyticsEvent : MitarelAnalyticsEventBase
{
	public SignUpAbandonedMitarelAnalyticsEvent()
		: base(MitarelAnalyticsEventType.SignUpAbandoned)
	{
	}
}
