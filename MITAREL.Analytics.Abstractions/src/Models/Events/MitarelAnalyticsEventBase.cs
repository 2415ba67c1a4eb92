/*
 * Base record for analytics events; each subtype passes its own fixed EventType to the protected
 * constructor.
 */
using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

public abstract record MitarelAnalyticsEventBase
{
	protected MitarelAnalyticsEventBase(MitarelAnalyticsEventType EventType)
	{
		this.EventType = EventType;
	}

	public MitarelAnalyticsEventType EventType { get; }
}
