/*
 * Writes info and debug messages, and exceptions with an optional message and the call site.
 */
using System;
using System.Runtime.CompilerServices;

namespace NORRATEC.Logging.Abstractions
{
    public interface ILogger
    {
        void LogInfo(string message);

        void LogDebug(string message);

        /// <summary>
        /// When omitted, the compiler fills member, file and line from the calling site.
        /// </summary>
        void Log(Exception ex, string? message = null, [CallerMemberName] string member = null!,
            [CallerFilePath] string file = null!,
            [CallerLineNumber] int line = 0);
    }
}
