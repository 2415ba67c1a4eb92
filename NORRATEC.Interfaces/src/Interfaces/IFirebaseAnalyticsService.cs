/*
 * Passes the signed-in user's id, and named events with their parameters, to the platform's
 * Firebase analytics.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces;

/// <summary>
/// The platform's Firebase analytics.
/// </summary>
public interface IFirebaseAnalyticsService
{
    /// <summary>
    /// The id stays set until ClearUserId is called.
    /// </summary>
    void SetUserId(long userId);

    void ClearUserId();

    void LogEvent(string eventId, IEnumerable<AnalyticsParameter> parameters);
}
