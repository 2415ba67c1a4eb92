using System.Collections.Generic;

namespace NORRATEC.Logging.Abstractions
{
    public interface ILoggerHelper
    {
        /// <summary>
        /// Properties sent with each tracked error.
        /// </summary>
        IDictionary<string, string> GenerateLogData();

        /// <summary>
        /// The app context, with the call site and message added, as the text of an error attachment.
        /// </summary>
        string GetSerializedAppContext(string? message, string? member, string? file, int line);
    }
}
