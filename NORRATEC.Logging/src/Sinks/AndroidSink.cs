/*
 * Serilog sink that renders each event with the configured formatter and writes the text to the
 * Android logger. Error and Fatal go to the error channel, and every lower level goes to the info
 * channel.
 */
using System.IO;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;

namespace NORRATEC.Logging.Sinks
{
    internal sealed class AndroidSink : ILogEventSink
    {
        private readonly ITextFormatter _formatter;

        private readonly IAndroidLogger _androidLogger;
        
        public AndroidSink(ITextFormatter formatter, IAndroidLogger androidLogger)
        {
            _formatter = formatter.Guard(nameof(formatter));

            _androidLogger = androidLogger.Guard(nameof(androidLogger));
        }
        
        public void Emit(LogEvent logEvent)
        {
            using var stringWriter = new StringWriter();
            
            _formatter.Format(logEvent, stringWriter);
            
            var message = stringWriter.ToString();

            // Warning, Information, Debug and Verbose all fall through to Info.
            if (logEvent.Level >= LogEventLevel.Error)
            {
                _androidLogger.Error(message);

                return;
            }
            
            _androidLogger.Info(message);
        }
    }
}
