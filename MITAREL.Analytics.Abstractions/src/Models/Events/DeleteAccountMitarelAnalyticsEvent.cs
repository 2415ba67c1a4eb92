using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events
{
    /// <summary>
    /// Delete account event
    /// </summary>
    public record DeleteAccountMitarelAnalyticsEvent() : MitarelAnalyticsEventBase(MitarelAnalyticsEventType.DeleteAccount);
}
