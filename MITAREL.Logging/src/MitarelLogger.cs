using MITAREL.Agnostics.Abstractions.Interfaces;
using Serilog;

namespace MITAREL.Logging;

/// <summary>
/// Writes to the Serilog logger the app configured (its sinks decide where each level goes).
/// </summary>
public class MitarelLogger : IMitarelLogger
{
    public void Error(Exception exception, string? message = null)
        => Log.Error(exception, "{Message}", message ?? exception.Message);

    public void Warning(string message) => Log.Warning("{Message}", message);

    public void Information(string message) => Log.Information("{Message}", message);

    public void Debug(string message) => Log.Debug("{Message}", message);
}
