using System.Diagnostics;
using MITAREL.Logging.Abstractions.Enums;
using MITAREL.Logging.Abstractions.Interfaces;

namespace MITAREL.Logging.Abstractions;

/// <summary>
/// API calls are logged locally while a debugger is attached or when the brand forces it; errors
/// go to Sentry only when no debugger is attached, so debugging sessions do not report crashes.
/// </summary>
public class LoggingConfiguration : ILoggingConfiguration
{
    private const LoggingOptions LocalOptions = LoggingOptions.Response | LoggingOptions.ResponseHeader | LoggingOptions.ResponseBody;

    private readonly LoggingOptions _options;

    public LoggingConfiguration(IForcedLoggingConfig forcedLoggingConfig)
        : this(forcedLoggingConfig.ForceLogging, Debugger.IsAttached)
    {
    }

    internal LoggingConfiguration(bool forceLogging, bool isDebuggerAttached)
    {
        _options = forceLogging || isDebuggerAttached ? LocalOptions : LoggingOptions.None;
        if (!isDebuggerAttached)
        {
            _options |= LoggingOptions.Sentry;
        }
    }

    public bool HasOption(LoggingOptions option) => (_options & option) == option && option != LoggingOptions.None;
}
