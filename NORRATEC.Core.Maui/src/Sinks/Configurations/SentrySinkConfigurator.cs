using Sentry;
using Sentry.Serilog;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Logging.Abstractions;
using MITAREL.Logging.Abstractions.Enums;
using MITAREL.Logging.Abstractions.Interfaces;
using Serilog;
using Serilog.Configuration;
using Serilog.Events;

namespace NORRATEC.Core.Maui.Sinks.Configurations;

public class SentrySinkConfigurator : SinkConfiguratorBase
{
    private readonly ISentryConfig _sentryConfig;
    private readonly IAppVersionProvider _appVersionProvider;

    public SentrySinkConfigurator(ISentryConfig sentryConfig, ILoggingConfiguration loggingConfiguration, IAppVersionProvider appVersionProvider)
        : base(loggingConfiguration, LoggingOptions.Sentry)
    {
        _sentryConfig = sentryConfig;
        _appVersionProvider = appVersionProvider;
    }

    public override LoggerConfiguration ConfigureSink(LoggerSinkConfiguration writeTo)
        => writeTo.Sentry(ConfigureSentrySerilogLogging);

    private void ConfigureSentrySerilogLogging(SentrySerilogOptions options)
    {
        // Warnings and above become breadcrumbs, while only errors and above are sent as events.
        options.MinimumBreadcrumbLevel = LogEventLevel.Warning;
        options.MinimumEventLevel = LogEventLevel.Error;

        ConfigureSentryLogging(options);
    }

    private void ConfigureSentryLogging(SentryOptions options)
    {
        options.Dsn = _sentryConfig.SentryDsn;
        options.Debug = false;
        options.AutoSessionTracking = true;
        // A rate of 1.0 samples every trace and profile, so volume grows with usage.
        options.TracesSampleRate = 1.0;
        options.ProfilesSampleRate = 1.0;
        options.AttachStacktrace = true;
        // Default personal data is attached to every event sent.
        options.SendDefaultPii = true;
        options.Release = _appVersionProvider.GetAppVersion();

        // Without an EnvironmentId the option keeps its default value.
        if (!_sentryConfig.EnvironmentId.IsNullOrEmpty())
        {
            options.Environment = _sentryConfig.EnvironmentId;
        }

#if ANDROID
        options.Native.AttachScreenshot = _sentryConfig.AttachScreenshot;
        options.Native.EnableUserInteractionTracing = true;
        options.Native.EnableTracing = true;
#endif
    }
}
