/*
 * Passes the signed-in user's id, and app events with their parameters, to the platform's Facebook
 * app events.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces;

/// <summary>
/// The platform's Facebook app events.
/// </summary>
public interface INativeFacebookAnalyticsService
{
    void SetUserId(long userId);

    void ClearUserId();

    /// <summary>
    /// The event is chosen from the FacebookEventType enum rather than given as a free-text name.
    /// </summary>
    void LogEvent(FacebookEventType eventType, IEnumerable<AnalyticsParameter> parameters);
}
