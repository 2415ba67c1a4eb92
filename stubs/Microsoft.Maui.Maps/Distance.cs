// Stand-in for Microsoft.Maui.Maps: a distance on the map, kept in meters.
namespace Microsoft.Maui.Maps;

/// <summary>
/// A distance, kept in meters and read in kilometers as well.
/// </summary>
public readonly struct Distance
{
    private const double MetersPerKilometer = 1000;

    public Distance(double meters)
    {
        Meters = meters;
    }

    public double Meters { get; }

    public double Kilometers => Meters / MetersPerKilometer;

    public static Distance FromMeters(double meters) => new(meters);

    public static Distance FromKilometers(double kilometers) => new(kilometers * MetersPerKilometer);
}
