/*
 * Rounds a number to the nearest multiple of an interval.
 */
namespace SolbeLio.CoreModule.Extensions;

public static class DoubleExtensions
{
    public static double RoundToInterval(this double value, double interval)
    {
        var remainder = value % interval;
        var lowerBound = value - remainder;
        var upperBound = lowerBound + interval;
        // Ties go up: 7.5 at interval 5 has remainder 2.5, bounds 5 and 10, and returns 10.
        return value - lowerBound < upperBound - value ? lowerBound : upperBound;
    }
}
