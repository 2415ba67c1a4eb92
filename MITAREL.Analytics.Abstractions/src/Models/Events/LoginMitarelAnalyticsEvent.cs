using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events
{
    /// <summary>
    /// Login event
    /// </summary>
    public record LoginMitarelAnalyticsEvent() : MitarelAnalyticsEventBase(MitarelAnalyticsEventType.Login);
}
