/*
 * Offers the handler's user-id and event calls without its initialization flag.
 */
using MITAREL.Analytics.Abstractions.Models.Events;

namespace MITAREL.Analytics.Abstractions.Interfaces;

public interface IMitarelAnalyticsService
{
    void SetUserId(long id);
    void ClearUserId();
    void LogEvent(MitarelAnalyticsEventBase mitarelEvent);
}
