/*
 * Contract for reporting a handled exception with optional string properties. It takes either one
 * text attachment, given as content and file name, or any number of App Center ErrorAttachmentLog
 * attachments.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Crashes;

namespace NORRATEC.Logging
{
    public interface IErrorSink
    {
        void TrackError(
            Exception exception,
            IDictionary<string, string>? properties = null,
            string? errorAttachmentLogText = null,
            string? errorAttachmentLogFileName = null);

        void TrackError(
            Exception exception,
            IDictionary<string, string>? properties = null,
            params ErrorAttachmentLog?[]? attachments);
    }
}
