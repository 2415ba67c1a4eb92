using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// OnlineMenuSearchNorratecAnalyticsEvent
    /// </summary>
    /// <param name="SearchText">SearchText</param>
    public record OnlineMenuSearchNorratecAnalyticsEvent(string SearchText) : NorratecAnalyticsEventBase(AnalyticsEventType.OnlineMenuSearch);
}
