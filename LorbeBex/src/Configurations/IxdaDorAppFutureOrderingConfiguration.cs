/*
 * Fixed future-ordering timings, each a constant set when the object is built, with no logic;
 * changing a window means editing these initializers.
 */
using System;
using BusinessLogic.Interfaces.FutureOrdering;

namespace LorbeBex.Configurations
{
    public sealed class IxdaDorAppFutureOrderingConfiguration : IFutureOrderingConfiguration
    {
        public TimeSpan StartBuffer { get; } = new TimeSpan(hours: 0, minutes: 10, seconds: 0);
        public TimeSpan EndBuffer { get; } = new TimeSpan(hours: 0, minutes: 30, seconds: 0);
        public TimeSpan OrderingTimeDuration { get; } = new TimeSpan(hours: 4, minutes: 0, seconds: 0);
        public uint Interval { get; } = 5;
        public TimeSpan OrderTimeout { get; } = new TimeSpan(hours: 0, minutes: 15, seconds: 0);
        /// <summary>
        /// TimeSpan.Zero, so this buffer adds no time.
        /// </summary>
        public TimeSpan OrderAheadBuffer { get; } = TimeSpan.Zero;
    }
}
