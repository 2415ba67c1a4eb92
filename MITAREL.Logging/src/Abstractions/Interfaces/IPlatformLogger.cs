using Serilog.Events;

namespace MITAREL.Logging.Abstractions.Interfaces;

/// <summary>
/// The platform's own log (such as Android's), written to for each Serilog event.
/// </summary>
public interface IPlatformLogger
{
    void Log(string message, LogEvent logEvent);
}
