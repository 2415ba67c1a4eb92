using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces;

/// <summary>
/// Sends the app's analytics events and the signed-in user to the analytics providers.
/// </summary>
public interface INorratecAnalyticsService
{
    void StartScreenTracking();

    void SetUserId(long userId);

    void ClearUserId();

    void LogEvent(NorratecAnalyticsEventBase analyticsEvent);
}
