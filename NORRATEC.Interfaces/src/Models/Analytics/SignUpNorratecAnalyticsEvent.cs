using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics;

/// <summary>
/// Notification/Complete-registration
/// </summary>
public record SignUpNorratecAnalyticsEvent(string? Method = null)
    : NorratecAnalyticsEventBase(AnalyticsEventType.SignUp);
