namespace MITAREL.Agnostics.Extensions;

public static class TimeSpanExtensions
{
    /// <summary>
    /// Rounds up to the next whole multiple of the interval (in minutes); a time already on a
    /// multiple stays as it is.
    /// </summary>
    public static TimeSpan RoundUp(this TimeSpan time, int intervalInMinutes)
    {
        if (intervalInMinutes <= 0)
        {
            return time;
        }

        var interval = TimeSpan.FromMinutes(intervalInMinutes).Ticks;
        var remainder = time.Ticks % interval;
        return remainder == 0 ? time : TimeSpan.FromTicks(time.Ticks - remainder + interval);
    }

    /// <summary>
    /// A time of day before noon.
    /// </summary>
    public static bool IsAm(this TimeSpan timeOfDay) => timeOfDay.Hours < 12;
}
