// Stand-in for the Android implementation of IPlatformLogger (NORRATEC.Services.Maui's PlatformLogger, Android's log): each event is written to the standard error in the Android log's "priority/tag: message" form.
using MITAREL.Logging.Abstractions.Interfaces;
using Serilog.Events;

namespace AndroidServices;

public class PlatformLogger : IPlatformLogger
{
    public void Log(string message, LogEvent logEvent)
    {
        // As on Android: the SourceContext is the tag, else the app's name.
        var tag = logEvent.Properties.TryGetValue("SourceContext", out var sourceContext)
            ? sourceContext.ToString("l", null)
            : AppInfo.Current.Name;
        var priority = logEvent.Level switch
        {
            LogEventLevel.Verbose => 'V',
            LogEventLevel.Debug => 'D',
            LogEventLevel.Information => 'I',
            LogEventLevel.Warning => 'W',
            LogEventLevel.Error => 'E',
            _ => 'F'
        };

        Console.Error.WriteLine($"{priority}/{tag}: {message}");
        if (logEvent.Exception is not null)
        {
            Console.Error.WriteLine(logEvent.Exception);
        }
    }
}
