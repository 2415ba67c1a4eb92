// Stand-in for Sentry.Serilog's SentrySerilogOptions: Sentry's options plus the Serilog levels for breadcrumbs and events.
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        /// <summary>
        /// Log events at or above this level are added to Sentry as breadcrumbs.
        /// </summary>
        public LogEventLevel MinimumBreadcrumbLevel { get; set; } = LogEventLevel.Information;

        /// <summary>
        /// Log events at or above this level are sent to Sentry as events.
        /// </summary>
        public LogEventLevel MinimumEventLevel { get; set; } = LogEventLevel.Error;
    }
}
