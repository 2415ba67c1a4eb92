/*
 * Exposes one flag telling whether analytics is switched on.
 */
namespace MITAREL.Analytics.Abstractions.Interfaces;

public interface IMitarelAnalyticsSettings
{
    bool IsAnalyticsEnabled { get; }
}
