// Stand-in for Sentry.Serilog's sink: hands Serilog log events on to the Sentry SDK as events and breadcrumbs.
using System;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions _options;
        private readonly IDisposable _sdk;

        public SentrySink(SentrySerilogOptions options, IDisposable sdk)
        {
            _options = options;
            _sdk = sdk;
        }

        public void Emit(LogEvent logEvent)
        {
            string message = logEvent.RenderMessage();

            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                // Only the rendered message, the level and the exception go in here, while the
                // library's sink also copies the log event's properties and source context onto
                // the Sentry event.
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception)
                {
                    Message = message,
                    Level = ToSentryLevel(logEvent.Level)
                });
            }

            if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                string breadcrumbMessage = logEvent.Exception == null ? message : $"{message} {logEvent.Exception.Message}";
                SentrySdk.AddBreadcrumb(breadcrumbMessage, level: ToBreadcrumbLevel(logEvent.Level));
            }
        }

        /// <summary>
        /// Closing the logger flushes and closes the SDK that this sink started.
        /// </summary>
        public void Dispose() => _sdk.Dispose();

        private static SentryLevel ToSentryLevel(LogEventLevel level) => level switch
        {
            LogEventLevel.Fatal => SentryLevel.Fatal,
            LogEventLevel.Error => SentryLevel.Error,
            LogEventLevel.Warning => SentryLevel.Warning,
            LogEventLevel.Information => SentryLevel.Info,
            _ => SentryLevel.Debug
        };

        private static BreadcrumbLevel ToBreadcrumbLevel(LogEventLevel level) => level switch
        {
            LogEventLevel.Fatal => BreadcrumbLevel.Fatal,
            LogEventLevel.Error => BreadcrumbLevel.Error,
            LogEventLevel.Warning => BreadcrumbLevel.Warning,
            LogEventLevel.Information => BreadcrumbLevel.Info,
            _ => BreadcrumbLevel.Debug
        };
    }
}
