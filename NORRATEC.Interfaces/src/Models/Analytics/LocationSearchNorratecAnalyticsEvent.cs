using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics;

/// <summary>
/// Used to search for and retrieve available PE/RE services.
/// </summary>
public record LocationSearchNorratecAnalyticsEvent
(
    string SearchText
) : 
    NorratecAnalyticsEventBase(AnalyticsEventType.LocationSearch);
