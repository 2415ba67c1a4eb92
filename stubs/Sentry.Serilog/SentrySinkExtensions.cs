// Stand-in for Sentry.Serilog's WriteTo.Sentry(...) extension: starts the Sentry SDK with the options given and adds its sink.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configureOptions)
        {
            SentrySerilogOptions options = new();
            configureOptions(options);

            IDisposable sdk = SentrySdk.Init(options);
            return loggerConfiguration.Sink(new SentrySink(options, sdk));
        }
    }
}
