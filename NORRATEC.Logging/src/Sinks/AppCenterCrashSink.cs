/*
 * Forwards handled exceptions to App Center Crashes when IsAppCenterLoggingEnabled is true, and
 * does nothing otherwise. The text overload turns text and file name into one attachment and
 * delegates to the attachment overload.
 */
using System;
using System.Collections.Generic;
using NORRATEC.Logging.Abstractions;
using Microsoft.AppCenter.Crashes;

namespace NORRATEC.Logging.Sinks
{
    public class AppCenterCrashSink : IErrorSink
    {
        private readonly ILoggingConfiguration _loggingConfiguration;

        public AppCenterCrashSink(ILoggingConfiguration loggingConfiguration)
        {
            _loggingConfiguration = loggingConfiguration;
        }

        public void TrackError(Exception exception, IDictionary<string, string>? properties = null,
            string? errorAttachmentLogText = null,
            string? errorAttachmentLogFileName = null)
        {
            // Checked in both overloads because either one can be called directly.
            if (!_loggingConfiguration.IsAppCenterLoggingEnabled)
            {
                return;
            }

            ErrorAttachmentLog? attachment = null;
            
            // Either value alone is enough to build an attachment. If both are null or empty, the
            // params array passed on holds a single null.
            if (!string.IsNullOrEmpty(errorAttachmentLogText) || !string.IsNullOrEmpty(errorAttachmentLogFileName))
            {
                attachment = ErrorAttachmentLog.AttachmentWithText(errorAttachmentLogText,
                    errorAttachmentLogFileName);
            }
            
            TrackError(exception, properties, attachment);
        }

        public void TrackError(Exception exception,
            IDictionary<string, string>? properties = null,
            params ErrorAttachmentLog?[]? attachments)
        {
            if (!_loggingConfiguration.IsAppCenterLoggingEnabled)
            {
                return;
            }
            
            Crashes.TrackError(exception, properties, attachments);
        }
    }
}
