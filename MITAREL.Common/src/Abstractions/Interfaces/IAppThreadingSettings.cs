namespace MITAREL.Common.Abstractions.Interfaces;

/// <summary>
/// The brand's threading switches.
/// </summary>
public interface IAppThreadingSettings
{
    bool IsDeadlockMonitoringEnabled { get; }
}
