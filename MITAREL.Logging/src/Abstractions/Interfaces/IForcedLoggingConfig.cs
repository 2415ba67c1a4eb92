namespace MITAREL.Logging.Abstractions.Interfaces;

/// <summary>
/// The brand's switch that turns the local logging of API calls on in a build run without a
/// debugger.
/// </summary>
public interface IForcedLoggingConfig
{
    bool ForceLogging { get; }
}
