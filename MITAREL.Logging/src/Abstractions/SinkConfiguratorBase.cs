using MITAREL.Logging.Abstractions.Enums;
using MITAREL.Logging.Abstractions.Interfaces;
using Serilog;
using Serilog.Configuration;

namespace MITAREL.Logging.Abstractions;

/// <summary>
/// Adds one sink to the Serilog configuration; the sink is wanted only while the logging
/// configuration has the sink's option.
/// </summary>
public abstract class SinkConfiguratorBase
{
    private readonly ILoggingConfiguration _loggingConfiguration;
    private readonly LoggingOptions _option;

    protected SinkConfiguratorBase(ILoggingConfiguration loggingConfiguration, LoggingOptions option)
    {
        _loggingConfiguration = loggingConfiguration;
        _option = option;
    }

    public bool IsEnabled => _loggingConfiguration.HasOption(_option);

    public abstract LoggerConfiguration ConfigureSink(LoggerSinkConfiguration writeTo);
}
