using BusinessLogic.Interfaces.FutureOrdering;

namespace LorbeBex.Maui.Configurations;

/// <summary>
/// Values are fixed at construction; nothing here checks their ranges or how they combine.
/// </summary>
public sealed class IxdaDorAppFutureOrderingConfiguration : IFutureOrderingConfiguration
{
    public TimeSpan StartBuffer { get; } = new TimeSpan(hours: 0, minutes: 10, seconds: 0);
    public TimeSpan EndBuffer { get; } = new TimeSpan(hours: 0, minutes: 30, seconds: 0);
    public TimeSpan OrderingTimeDuration { get; } = new TimeSpan(hours: 4, minutes: 0, seconds: 0);
    /// <summary>
    /// Bare number whose unit is not stated here.
    /// </summary>
    public uint Interval { get; } = 5;
    /// <summary>
    /// Never assigned: the brand's older app had no such delay, so the first pick-up time follows
    /// "as soon as possible" directly.
    /// </summary>
    public uint DelayFirstTickAfterAsapInMinutes { get; }
    public TimeSpan OrderTimeout { get; } = new TimeSpan(hours: 0, minutes: 15, seconds: 0);
    public TimeSpan OrderAheadBuffer { get; } = TimeSpan.Zero;
}
