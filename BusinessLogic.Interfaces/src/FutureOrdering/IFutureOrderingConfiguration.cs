using System;

namespace BusinessLogic.Interfaces.FutureOrdering
{
  /// <summary>
  /// The brand's pick-up time settings, used where a location sends no pick-up schema of its own.
  /// </summary>
  public interface IFutureOrderingConfiguration
  {
    /// <summary>
    /// Offset from opening to the first pick-up time
    /// </summary>
    TimeSpan StartBuffer { get; }

    /// <summary>
    /// Offset from closing to the last pick-up time
    /// </summary>
    TimeSpan EndBuffer { get; }

    /// <summary>
    /// How long a day's window of pick-up times lasts when no max days ahead are set
    /// </summary>
    TimeSpan OrderingTimeDuration { get; }

    /// <summary>
    /// Minutes between two pick-up times
    /// </summary>
    uint Interval { get; }

    /// <summary>
    /// Minutes from "as soon as possible" to the first pick-up time
    /// </summary>
    uint DelayFirstTickAfterAsapInMinutes { get; }

    /// <summary>
    /// How long an unplaced order is kept
    /// </summary>
    TimeSpan OrderTimeout { get; }

    /// <summary>
    /// How far ahead an order may be placed
    /// </summary>
    TimeSpan OrderAheadBuffer { get; }
  }
}
