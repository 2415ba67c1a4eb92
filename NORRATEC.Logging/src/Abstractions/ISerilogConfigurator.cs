using System.Collections.Generic;
using System.IO;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace NORRATEC.Logging.Abstractions
{
    /// <summary>
    /// Sets up Serilog's local log and hands out the log files written.
    /// </summary>
    public interface ISerilogConfigurator : IConfigurator
    {
        bool IsLoggingEnabled { get; }

        IEnumerable<FileInfo> GetLogs();
    }
}
