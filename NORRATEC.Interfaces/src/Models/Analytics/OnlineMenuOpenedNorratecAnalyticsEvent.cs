using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// OnlineMenuOpenedNorratecAnalyticsEvent
    /// </summary>
    /// <param name="LocationNo">LocationNo</param>
    /// <param name="OrderTypeId">OrderTypeId</param>
    /// <param name="SelectedPickUpTime">SelectedPickUpTime</param>
    public record OnlineMenuOpenedNorratecAnalyticsEvent(int LocationNo, int OrderTypeId, string SelectedPickUpTime = null) : NorratecAnalyticsEventBase(AnalyticsEventType.OnlineMenuOpened);
}
