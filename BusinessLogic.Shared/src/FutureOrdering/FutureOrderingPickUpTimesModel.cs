/*
 * Record with value equality holding a date, start and end times, and an integer interval.
 */
namespace BusinessLogic.Shared.FutureOrdering;
public sealed record FutureOrderingPickUpTimesModel(
    DateTime Date,
    TimeSpan StartTime,
    TimeSpan EndTime,
    int Interval
);
