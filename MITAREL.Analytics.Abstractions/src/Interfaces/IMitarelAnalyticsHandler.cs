/*
 * Analytics backend contract: logs events, sets or clears a numeric user id, and reports whether
 * it is initialized.
 */
using MITAREL.Analytics.Abstractions.Models.Events;

namespace MITAREL.Analytics.Abstractions.Interfaces;

public interface IMitarelAnalyticsHandler
{
    bool IsInitialized { get; }
    void LogEvent(MitarelAnalyticsEventBase mitarelEvent);
    void SetUserId(long id);
    void ClearUserId();
}
