using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics;

/// <summary>
/// Login record.
/// </summary>
public record LoginNorratecAnalyticsEvent
    () : 
    NorratecAnalyticsEventBase(AnalyticsEventType.Login);
