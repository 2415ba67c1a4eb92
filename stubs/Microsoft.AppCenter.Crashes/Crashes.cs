// Stand-in for App Center's Crashes: with no App Center backend here, errors are kept in memory and written to the trace log (no network).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        private static readonly List<(Exception Exception, Dictionary<string, string> Properties, ErrorAttachmentLog[] Attachments)> Reports = new();

        /// <summary>
        /// Unlike App Center, which ignores this call until AppCenter.Start has enabled Crashes and
        /// keeps at most 20 properties, this stub records every call with all its properties.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string>? properties = null, params ErrorAttachmentLog?[]? attachments)
        {
            Dictionary<string, string> reportProperties = properties == null ? new() : new(properties);
            ErrorAttachmentLog[] reportAttachments = attachments?.OfType<ErrorAttachmentLog>().ToArray() ?? Array.Empty<ErrorAttachmentLog>();

            lock (Reports)
            {
                Reports.Add((exception, reportProperties, reportAttachments));
            }

            StringBuilder text = new StringBuilder("App Center error: ").Append(exception);
            foreach (KeyValuePair<string, string> property in reportProperties)
            {
                text.AppendLine().Append("  ").Append(property.Key).Append(" = ").Append(property.Value);
            }

            foreach (ErrorAttachmentLog attachment in reportAttachments)
            {
                text.AppendLine().Append("  attachment ").Append(attachment.FileName).Append(": ").Append(attachment.Text);
            }

            Trace.TraceError(text.ToString());
        }
    }
}
