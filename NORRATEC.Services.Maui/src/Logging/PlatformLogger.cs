/*
 * Writes Serilog events to the Android log. The tag is the event's SourceContext property, or the
 * app name when that property is absent. Each Serilog level maps to the matching Android log call,
 * and the exception, if any, is attached as a Java throwable.
 */
using Android.Util;
using Microsoft.Maui.ApplicationModel;
using Serilog.Core;
using Serilog.Events;
using MITAREL.Logging.Abstractions.Interfaces;

namespace NORRATEC.Services.Maui.Logging;

public class PlatformLogger : IPlatformLogger
{
    public void Log(string message, LogEvent logEvent)
    {
        AndroidLog(message, logEvent);
    }

    private static int AndroidLog(string message, LogEvent logEvent)
    {
        // The "l" format renders a string property without surrounding quotes, so the tag is the
        // bare context name.
        var tag = logEvent.Properties.Where(x => x.Key == "SourceContext").Select(x => x.Value.ToString("l", null)).FirstOrDefault() ?? AppInfo.Name;
        var ex = logEvent.Exception == null ? null : Java.Lang.Throwable.FromException(logEvent.Exception);

        // Any level outside the six listed writes at Assert priority and drops the exception.
        var logCode = logEvent.Level switch
        {
            LogEventLevel.Verbose => global::Android.Util.Log.Verbose(tag, ex, message),
            LogEventLevel.Debug => global::Android.Util.Log.Debug(tag, ex, message),
            LogEventLevel.Information => global::Android.Util.Log.Info(tag, ex, message),
            LogEventLevel.Warning => global::Android.Util.Log.Warn(tag, ex, message),
            LogEventLevel.Error => global::Android.Util.Log.Error(tag, ex, message),
            LogEventLevel.Fatal => global::Android.Util.Log.Wtf(tag, ex, message),
            _ => global::Android.Util.Log.WriteLine(LogPriority.Assert, tag, message)
        };

        return logCode;
    }
}
