/*
 * Fixed future-ordering timings for this brand, each set by an initializer and exposed read-only
 * through IFutureOrderingConfiguration, so changing scheduling behaviour means editing these
 * constants.
 */
using BusinessLogic.Interfaces.FutureOrdering;

namespace SelmeTra.Maui.Configurations;

public sealed class AllaNorAppFutureOrderingConfiguration : IFutureOrderingConfiguration
{
    public TimeSpan StartBuffer { get; } = TimeSpan.FromMinutes(10);
    public TimeSpan EndBuffer { get; } = TimeSpan.FromMinutes(30);
    public TimeSpan OrderingTimeDuration { get; } = TimeSpan.FromHours(4);
    public uint Interval { get; } = 10;
    public uint DelayFirstTickAfterAsapInMinutes { get; } = 30;

    public TimeSpan OrderTimeout { get; } = TimeSpan.FromMinutes(15);
    public TimeSpan OrderAheadBuffer { get; } = TimeSpan.FromDays(1);
}
