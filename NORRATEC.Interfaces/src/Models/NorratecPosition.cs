/*
 * A settable map point in degrees, with the time, altitude, accuracy and speed of the reading.
 */
namespace NORRATEC.Interfaces.Models;

/// <summary>
/// A point on the map, in degrees.
/// </summary>
public class NorratecPosition
{
    public NorratecPosition()
    {
    }

    /// <summary>
    /// Sets only the coordinates; Timestamp, Altitude, Accuracy and Speed keep their defaults.
    /// </summary>
    public NorratecPosition(double latitude, double longitude)
    {
        Latitude = latitude;
        Longitude = longitude;
    }

    /// <summary>
    /// NorratecMapSpan.Radius turns this latitude into radians to shrink a degree of longitude.
    /// </summary>
    public double Latitude { get; set; }

    public double Longitude { get; set; }

    public DateTimeOffset Timestamp { get; set; }

    public double Altitude { get; set; }

    public double Accuracy { get; set; }

    public double Speed { get; set; }
}
