namespace MITAREL.Logging.Abstractions.Enums;

/// <summary>
/// What is logged: the parts of API responses written to the local log, and the sinks errors go
/// to. The options combine as flags.
/// </summary>
[Flags]
public enum LoggingOptions
{
    None = 0,
    Response = 1 << 0,
    ResponseHeader = 1 << 1,
    ResponseBody = 1 << 2,
    Sentry = 1 << 3,
}
