/*
 * Gathers API access, push-notification, logging, analytics and Sentry settings in one class that
 * implements each of those settings interfaces, so a single instance can serve all of them.
 */
using ApiService.Interfaces;
using NORRATEC.Interfaces;
using System.Runtime.CompilerServices;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Logging.Abstractions.Interfaces;

namespace SelmeTra.Maui.Configurations;

public sealed class AllaNorAppSecrets : IAppAuthModel, IAppThreadingSettings, IForcedLoggingConfig, IMitarelAnalyticsSettings, IPushNotificationsSettings, ISentryConfig
{
    /// <summary>
    /// Read once when the instance is built: a SOLBELIO_API_URL environment variable replaces the
    /// default URL, which is used only when the variable is absent.
    /// </summary>
    public string ApiUrl { get; } = Environment.GetEnvironmentVariable("SOLBELIO_API_URL") ?? "https://api.ordering.example/api/";
    public string ApiKey { get; } = "YOUR_API_KEY";

    public string NotificationHubConnectionString { get; } = "";
    public string NotificationHubAppIdentifier { get; } = "";

    public bool IsAnalyticsEnabled { get; }

    public bool ForceLogging { get; }

    public string EnvironmentId { get; } = "production";

    public bool AttachScreenshot { get; }

    public bool IsDeadlockMonitoringEnabled { get; }

    public string SentryDsn { get; } = "YOUR_SENTRY_DSN";
}
