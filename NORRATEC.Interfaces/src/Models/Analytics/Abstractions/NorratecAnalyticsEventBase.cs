/*
 * Base record for analytics events that stores the event type passed by each derived record and
 * supports deconstructing it.
 */
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces.Models.Analytics.Abstractions;
public abstract record NorratecAnalyticsEventBase
{
    protected NorratecAnalyticsEventBase(AnalyticsEventType EventType)
    {
        this.EventType = EventType;
    }

    public AnalyticsEventType EventType { get; init; }

    public void Deconstruct(out AnalyticsEventType EventType)
    {
        EventType = this.EventType;
    }
}
