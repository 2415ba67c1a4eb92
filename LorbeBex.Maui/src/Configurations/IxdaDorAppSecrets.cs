using ApiService.Interfaces;
using NORRATEC.Interfaces;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Logging.Abstractions.Interfaces;

namespace LorbeBex.Maui.Configurations;

/// <inheritdoc cref="IAppAuthModel" />
/// <inheritdoc cref="IAppThreadingSettings" />
/// <inheritdoc cref="IForcedLoggingConfig" />
/// <inheritdoc cref="IMitarelAnalyticsSettings" />
/// <inheritdoc cref="IPushNotificationsSettings" />
/// <inheritdoc cref="ISentryConfig" />
public sealed class IxdaDorAppSecrets : IAppAuthModel, IAppThreadingSettings, IForcedLoggingConfig, IMitarelAnalyticsSettings, IPushNotificationsSettings, ISentryConfig
{
    /// <inheritdoc />
    public string ApiUrl { get; } = Environment.GetEnvironmentVariable("SOLBELIO_API_URL") ?? "https://ordering-api.example/api/";

    /// <inheritdoc />
    public string ApiKey { get; } = "YOUR_API_KEY";

    /// <inheritdoc />
    public bool IsAnalyticsEnabled { get; }

    /// <inheritdoc />
    public string NotificationHubConnectionString { get; } = "Endpoint=sb://YOUR_NAMESPACE.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_SHARED_ACCESS_KEY";

    /// <inheritdoc />
    public string NotificationHubAppIdentifier { get; } = "YOUR_NOTIFICATION_HUB_APP_ID";

    /// <inheritdoc />
    public bool ForceLogging { get; }

    /// <inheritdoc />
    public bool AttachScreenshot { get; }

    /// <inheritdoc />
    public string EnvironmentId { get; } = "production";

    /// <inheritdoc />
    public bool IsDeadlockMonitoringEnabled { get; }

    /// <inheritdoc />
    public string SentryDsn { get; } = "YOUR_SENTRY_DSN";
}
