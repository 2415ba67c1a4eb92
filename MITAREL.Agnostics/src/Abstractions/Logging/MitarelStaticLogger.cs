using System.Diagnostics;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace MITAREL.Agnostics.Abstractions.Logging;

/// <summary>
/// Logging for code that cannot take a logger through its constructor (static helpers, attached
/// properties): writes to the app's logger once the app has set it, else to the trace.
/// </summary>
public static class MitarelStaticLogger
{
    public static IMitarelLogger? Logger { get; set; }

    public static void Error(Exception exception, string? message)
    {
        if (Logger is { } logger)
        {
            logger.Error(exception, message);
            return;
        }

        Trace.WriteLine($"[Error] {message} {exception}");
    }

    public static void Error(string message)
    {
        Error(new InvalidOperationException(message), message);
    }
}
