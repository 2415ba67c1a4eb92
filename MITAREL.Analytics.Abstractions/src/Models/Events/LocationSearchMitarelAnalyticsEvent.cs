using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events
{
    /// <summary>
    /// Location search event
    /// </summary>
    public record LocationSearchMitarelAnalyticsEvent(string SearchText) : MitarelAnalyticsEventBase(MitarelAnalyticsEventType.LocationSearch);
}
