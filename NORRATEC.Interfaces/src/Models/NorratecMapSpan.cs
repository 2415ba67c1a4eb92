namespace NORRATEC.Interfaces.Models;

/// <summary>
/// The area a map shows: its centre and its extent in degrees of latitude and longitude.
/// </summary>
public class NorratecMapSpan
{
    private const double KilometersPerDegreeOfLatitude = 111.32;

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
    /// Half the shorter side of the area: a degree of longitude shrinks with the cosine of the
    /// centre's latitude.
    /// </summary>
    public NorratecDistance Radius
    {
        get
        {
            double latitudeKilometers = LatitudeDegrees * KilometersPerDegreeOfLatitude;
            double longitudeKilometers = LongitudeDegrees * KilometersPerDegreeOfLatitude * Math.Cos(Center.Latitude * Math.PI / 180d);
            return NorratecDistance.FromKilometers(Math.Min(latitudeKilometers, longitudeKilometers) / 2d);
        }
    }
}
