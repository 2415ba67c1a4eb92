/*
 * Sign-up left unfinished, as an analytics event with no data of its own.
 */
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics;

public record SignUpAbandonedNorratecAnalyticsEvent()
    : NorratecAnalyticsEventBase(AnalyticsEventType.SignUpAbandoned);
