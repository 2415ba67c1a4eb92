/*
 * Adds two Android sink methods to Serilog's WriteTo configuration. The template overload builds a
 * MessageTemplateTextFormatter and hands it to the formatter overload. That overload wraps the
 * formatter and the Android logger in an AndroidSink and registers it with the minimum level and
 * optional level switch.
 */
using System;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Sinks;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;
using Serilog.Formatting.Display;

namespace NORRATEC.Logging.Extensions
{
    public static class SerilogExtensions
    {
        /// <summary>
        /// The default template prints the time and a three-letter upper-case level, so an
        /// Information event starts like "[14:05:09 INF]".
        /// </summary>
        public static LoggerConfiguration Android(
            this LoggerSinkConfiguration sinkConfiguration,
            IAndroidLogger androidLogger,
            LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose,
            string outputTemplate = "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}",
            IFormatProvider? formatProvider = null,
            LoggingLevelSwitch? levelSwitch = null)
        {
            sinkConfiguration.Guard(nameof(sinkConfiguration));

            sinkConfiguration.Guard(nameof(sinkConfiguration));

            var formatter = new MessageTemplateTextFormatter(outputTemplate.Guard(nameof(outputTemplate)), formatProvider);
            
            return Android(sinkConfiguration, androidLogger, formatter, restrictedToMinimumLevel,
                levelSwitch);
        }

        public static LoggerConfiguration Android(
            this LoggerSinkConfiguration sinkConfiguration,
            IAndroidLogger androidLogger,
            ITextFormatter formatter,
            LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose,
            LoggingLevelSwitch? levelSwitch = null)
        {
            // When levelSwitch is supplied, Serilog filters by the switch and ignores
            // restrictedToMinimumLevel. androidLogger is checked by the AndroidSink constructor.
            return sinkConfiguration.Guard(nameof(sinkConfiguration)).Sink(new AndroidSink(formatter.Guard(nameof(formatter)), androidLogger), restrictedToMinimumLevel, levelSwitch);
        }
    }
}
