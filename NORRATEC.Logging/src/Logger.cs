/*
 * Writes info, debug and error messages to Serilog's static Log. For errors it also reports to the
 * injected error sink, sending connectivity properties and a JSON app-context attachment built by
 * ILoggerHelper, and then raises ErrorLogged. Info and error text gets a tagged newline-and-tab
 * prefix, while debug text goes out unchanged.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using JetBrains.Annotations;
using NORRATEC.Logging.Abstractions;

namespace NORRATEC.Logging
{
    public class Logger : ILogger
    {
        private const char Tab = '\t';

        private readonly ILoggerHelper _loggerHelper;

        private readonly IErrorSink _errorSink;
        
        /// <summary>
        /// Static, so handlers receive errors from every Logger instance and stay subscribed until
        /// they are removed.
        /// </summary>
        [PublicAPI]
        public static event EventHandler<ErrorEventArgs> ErrorLogged;

        public Logger(ILoggerHelper loggerHelper, IErrorSink errorSink)
        {
            _loggerHelper = loggerHelper;

            _errorSink = errorSink;
        }

        public void LogInfo(string message)
        {
            message = GetStringBuilderWithNorratecPrefix(false).Append(message).ToString();
            
            Serilog.Log.Information(message);
        }

        public void LogDebug(string message)
        {
            Serilog.Log.Debug(message);
        }

        /// <summary>
        /// The caller attributes fill member, file and line at the call site, and these are
        /// appended to the causality chain of the serialized context.
        /// </summary>
        public void Log(Exception ex, string? message = null, [CallerMemberName] string member = null!,
            [CallerFilePath] string file = null!,
            [CallerLineNumber] int line = 0)
        {
            var builder = GetStringBuilderWithNorratecPrefix(true);
            
            if (!string.IsNullOrEmpty(message))
            {
                builder.Append(Tab).AppendLine(message);
            }
            
            var generatedMessage = builder.ToString();
            
            Serilog.Log.Error(ex, generatedMessage);

            // The attachment receives the raw message rather than the framed text, under the file
            // name "AppContext".
            _errorSink.TrackError(ex, _loggerHelper.GenerateLogData(),
                _loggerHelper.GetSerializedAppContext(message, member, file, line), "AppContext");

            ErrorLogged?.Invoke(this, new ErrorEventArgs(ex));
        }

        /// <summary>
        /// Example with isError false: a newline, a tab, "[NORRATEC][Info]", a newline and a tab,
        /// so an appended "Started" sits indented on its own line.
        /// </summary>
        private static StringBuilder GetStringBuilderWithNorratecPrefix(bool isError)
        {
            return new StringBuilder()
                .AppendLine(string.Empty)
                .Append(Tab)
                .Append(isError ? "[NORRATEC][Error]" : "[NORRATEC][Info]")
                .AppendLine(string.Empty)
                .Append(Tab);
        }
    }
}
