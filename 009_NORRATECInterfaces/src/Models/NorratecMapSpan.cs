namespace NORRATEC.Interfaces.Models;

/// <summary>
/// The area of a map in view: its center and how many degrees of latitude and longitude it spans.
/// </summary>
public class NorratecMapSpan
{
    private const double EarthRadiusKilometers = 6371;

    public NorratecMapSpan(NorratecPosition center, double latitudeDegrees, double longitudeDegrees)
    {
        Center = center;
        LatitudeDegrees = latitudeDegrees;
        LongitudeDegrees = longitudeDegrees;
    }

    public NorratecPosition Center { get; }

    public double LatitudeDegrees { get; }

    public double LongitudeDegrees { get; }

    /// <summary>
    /// Half of the span's shorter side, so a circle of this radius around the center fits in it.
    /// </summary>
    public NorratecDistance Radius
    {
        get
        {
            var latitudeKilometers = EarthRadiusKilometers * LatitudeDegrees * Math.PI / 180;
            // A degree of longitude shrinks with the cosine of the latitude.
            var longitudeKilometers = EarthRadiusKilometers * LongitudeDegrees * Math.PI / 180 * Math.Cos(Center.Latitude * Math.PI / 180);

            return NorratecDistance.FromKilometers(Math.Min(latitudeKilometers, longitudeKilometers) / 2);
        }
    }
}
