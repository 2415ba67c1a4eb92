using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics;

/// <summary>
/// Account was deleted.
/// </summary>
public record DeleteAccountNorratecAnalyticsEvent
    () : 
    NorratecAnalyticsEventBase(AnalyticsEventType.DeleteAccount);
