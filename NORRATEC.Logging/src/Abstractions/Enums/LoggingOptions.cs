using System;

namespace NORRATEC.Logging.Abstractions.Enums
{
    /// <summary>
    /// Where logs go; the options combine as flags.
    /// </summary>
    [Flags]
    public enum LoggingOptions
    {
        None = 0,
        ErrorsAsAppCenterCrash = 1 << 0,
        EnableLocalLogging = 1 << 1
    }
}
