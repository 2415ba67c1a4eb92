/*
 * Exercises three logging pieces: the Android Serilog sink writing to an IAndroidLogger,
 * LoggingConfiguration's option switches, and AppCenterCrashSink's check of
 * IsAppCenterLoggingEnabled. The crash sink is observed through the text it writes to Trace
 * listeners.
 */
using System.Diagnostics;
using NORRATEC.Interfaces;
using NORRATEC.Logging;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Enums;
using NORRATEC.Logging.Extensions;
using NORRATEC.Logging.Sinks;
using Serilog;
using Serilog.Events;

namespace Tests.NORRATEC.Logging;

public class LoggingSinkTests
{
    /// <summary>
    /// Keeps the messages the Android sink sends, in order, split by log call.
    /// </summary>
    private sealed class AndroidLog : IAndroidLogger
    {
        public List<string> Infos { get; } = new();
        public List<string> Errors { get; } = new();

        public void Info(string message) => Infos.Add(message);

        public void Error(string message) => Errors.Add(message);
    }

    /// <summary>
    /// Captures every Trace write as a line, so the test can search the combined text.
    /// </summary>
    private sealed class CollectingListener : TraceListener
    {
        public List<string> Lines { get; } = new();

        public override void Write(string? message) => Lines.Add(message ?? string.Empty);

        public override void WriteLine(string? message) => Lines.Add(message ?? string.Empty);
    }

    [Fact]
    public void Android_sink_sends_errors_to_the_error_log_and_drops_levels_below_its_minimum()
    {
        var androidLog = new AndroidLog();
        // The logger itself lets everything through, so any filtering seen comes from the sink's
        // own Information minimum; the template turns a warning into "Warning:warning".
        using var logger = new LoggerConfiguration().MinimumLevel.Verbose()
            .WriteTo.Android(androidLog, LogEventLevel.Information, "{Level}:{Message}")
            .CreateLogger();

        logger.Debug("debug");
        logger.Warning("warning");
        logger.Error("error");
        logger.Fatal("fatal");

        // Debug is below Information and is dropped. Warning goes to Info, while Error and Fatal
        // go to Error.
        Assert.Equal(new[] { "Warning:warning" }, androidLog.Infos);
        Assert.Equal(new[] { "Error:error", "Fatal:fatal" }, androidLog.Errors);
    }

    [Fact]
    public void Options_decide_crash_reporting_and_local_logging()
    {
        var configuration = new LoggingConfiguration();

        configuration.Configure(LoggingOptions.ErrorsAsAppCenterCrash);
        Assert.True(configuration.IsAppCenterLoggingEnabled);
        Assert.False(configuration.IsLoggingEnabled);

        // A second Configure call turns crash reporting off again, so each call replaces the
        // earlier flags instead of adding to them.
        configuration.Configure(LoggingOptions.EnableLocalLogging);
        Assert.False(configuration.IsAppCenterLoggingEnabled);
        Assert.True(configuration.IsLoggingEnabled);
    }

    [Fact]
    public void App_center_sink_reports_only_while_crash_reporting_is_enabled()
    {
        var configuration = new LoggingConfiguration { IsAppCenterLoggingEnabled = false };
        var sink = new AppCenterCrashSink(configuration);
        var listener = new CollectingListener();
        // Trace.Listeners is process-wide, so the listener is removed in finally to keep other
        // tests' output out of it.
        Trace.Listeners.Add(listener);
        try
        {
            sink.TrackError(new InvalidOperationException("kept-quiet"), errorAttachmentLogText: "context");
            // The sink reads the flag at each TrackError call, not when it is constructed.
            configuration.IsAppCenterLoggingEnabled = true;
            sink.TrackError(new InvalidOperationException("reported"), errorAttachmentLogFileName: "AppContext");
        }
        finally
        {
            Trace.Listeners.Remove(listener);
        }

        var text = string.Join("\n", listener.Lines);
        Assert.DoesNotContain("kept-quiet", text);
        Assert.Contains("reported", text);
        // The attachment file name appears in the reported text.
        Assert.Contains("attachment AppContext", text);
    }
}
