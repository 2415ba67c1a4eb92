/*
 * Ranks configurators, with Startup set far above High.
 */
namespace MITAREL.DependencyInjection.Abstractions.Enums;

public enum ConfigurationPriority
{
    Low = -1,
    Default = 0,
    High = 1,
    Startup = 99
}
