/*
 * Holds two switches, App Center error reporting and local logging, set from LoggingOptions flags
 * or, without options, from whether a debugger is attached.
 */
using System.Diagnostics;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Enums;
using static NORRATEC.Logging.Abstractions.Extensions.LoggingOptionsExtensions;

namespace NORRATEC.Logging
{
    public class LoggingConfiguration : ILoggingConfiguration
    {
        public bool IsAppCenterLoggingEnabled { get; set; }

        public bool IsLoggingEnabled { get; set; }

        public LoggingConfiguration()
        {
            Configure();
        }

        /// <summary>
        /// Example: with no options and a debugger attached, local logging is on and App Center is
        /// off; without a debugger it is the reverse.
        /// </summary>
        public void Configure(LoggingOptions? options = null)
        {
            IsAppCenterLoggingEnabled = options.HasValue
                ? options.Value.HasFlagFast(LoggingOptions.ErrorsAsAppCenterCrash)
                : !Debugger.IsAttached;

            IsLoggingEnabled = options.HasValue
                ? options.Value.HasFlagFast(LoggingOptions.EnableLocalLogging)
                : Debugger.IsAttached;
        }
    }
}
