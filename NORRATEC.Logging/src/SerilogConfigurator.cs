/*
 * Builds the global Serilog logger when local logging is enabled. Events at Debug and above go to
 * the debug output and, through a non-blocking async wrapper, to hourly rolling text files in the
 * user's documents folder. The constructor fixes the directory and base path, Configure installs
 * the logger, and GetLogs lists the files produced.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NORRATEC.Interfaces;
using MITAREL.DependencyInjection.Abstractions.Enums;
using NORRATEC.Logging.Abstractions;
using Serilog;
using Serilog.Events;
using Serilog.Formatting.Display;
using Serilog.Sinks.Async;

namespace NORRATEC.Logging
{
    public class SerilogConfigurator : ISerilogConfigurator
    {
        private const string DefaultConsoleOutputTemplate = "{Timestamp:HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}";

        private const string DefaultFileOutputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}";

        /// <summary>
        /// 100 × 1024 × 1024 bytes per file. Once a file reaches this size, the file sink drops
        /// further events until the next hourly file.
        /// </summary>
        private const int OneHundredMegabytesLimit = 104857600;

        private const string LogFileName = "Log.txt";

        private readonly ILoggingConfiguration _loggingConfiguration;
        
        private readonly string _filePath;
        
        private readonly string _directoryPath;

        public bool IsLoggingEnabled => _loggingConfiguration.IsLoggingEnabled;
        
        public ConfigurationPriority Priority { get; } = ConfigurationPriority.Default;
        
        public SerilogConfigurator(ILoggingConfiguration loggingConfiguration)
        {
            _loggingConfiguration = loggingConfiguration;

            _directoryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            
            Directory.CreateDirectory(_directoryPath);

            _filePath = Path.Combine(_directoryPath, LogFileName);
        }
        
        public void Configure()
        {
            // When logging is disabled, Log.Logger stays as it was, so Logger's Serilog calls go
            // to whatever logger was set before.
            if (!IsLoggingEnabled)
            {
                return;
            }
            
            // Replaces the static logger on each call. With blockWhenFull false, the async wrapper
            // drops events when its buffer is full instead of blocking the caller.
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel
                .Debug()
                .WriteTo.Debug(outputTemplate: DefaultConsoleOutputTemplate)
                .WriteTo.Async(asyncConfiguration =>
                {
                    // Rolling inserts a period stamp between "Log" and ".txt". At most 48 files
                    // are kept, and none older than two days.
                    asyncConfiguration.File(_filePath, outputTemplate: DefaultFileOutputTemplate,
                        fileSizeLimitBytes: OneHundredMegabytesLimit, rollingInterval: RollingInterval.Hour,
                        retainedFileCountLimit: 48,
                        retainedFileTimeLimit: System.TimeSpan.FromDays(2));
                }, blockWhenFull: false)
                .CreateLogger();
        }

        public IEnumerable<FileInfo> GetLogs()
        {
            // The pattern matches the rolled names. Files are listed at call time, while the
            // FileInfo objects are created on enumeration.
            return Directory.GetFiles(_directoryPath, "Log*.txt").Select(log => new FileInfo(log));
        }
    }
}
